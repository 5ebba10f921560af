/*
 * Runs level "Main" through xunit facts, one behaviour at a time. The constructor loads the level
 * afresh and plays six frames so every Start has run. Each fact then moves time with Program.Run
 * and hands triggers and collisions to the scripts with SendMessage. The engine's world is static
 * and PlayerPrefs lives in a file, so the kept sound hub and saved values such as coins carry from
 * one fact to the next.
 */
using UnityEngine;
using Xunit;
using static Program;

// The stand-in engine keeps one world.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test loads level "Main" as the start does, then plays the host's part.
public class JobTests {
	GameObject car;
	DriveMe drive;
	RCCCarControllerV2 controller;
	PlayArea play;

	/// <summary>
	/// xunit makes a new instance for each fact. LoadLevel kills every object not kept, so each
	/// fact gets a new car, camera and route, while the sound hub and PlayerPrefs carry over.
	/// </summary>
	public JobTests () {
		PlayerPrefs.SetInt ("Flying_Game_Sound", 1);
		Application.levels ["Main"] = MainScene.Build;
		Application.LoadLevel ("Main");
		Run (0.1f);
		car = GameObject.FindWithTag ("Player");
		drive = car.GetComponent<DriveMe> ();
		controller = car.GetComponent<RCCCarControllerV2> ();
		play = GameObject.Find ("Main Camera").GetComponent<PlayArea> ();
	}

	/// <summary>
	/// Speed is set along the car's heading, and one frame lets the scripts read it. kmh / 3.6
	/// gives m/s: -36 km/h is -10 m/s, i.e. reversing.
	/// </summary>
	void Drive (float kmh) {
		car.GetComponent<Rigidbody> ().velocity = car.transform.rotation * Vector3.forward * (kmh / 3.6f);
		Run (1f / 60);
	}

	/// <summary>
	/// FindWithTag gives the first active object with the tag. The contact point is left at the
	/// zero vector, since only the collider is set.
	/// </summary>
	void Hit (string tag) {
		Collision hit = new Collision { gameObject = GameObject.FindWithTag (tag) };
		hit.contacts = new ContactPoint[] { new ContactPoint { thisCollider = car.GetComponent<Collider> () } };
		car.SendMessage ("OnCollisionEnter", hit);
	}

	[Fact]
	public void SoundHubIsKeptAcrossLoadsAndPlaysOnlyWithSoundOn () {
		BGSound hub = BGSound.Instance;
		hub.playAreaPlay ();
		Application.LoadLevel ("Main");
		Assert.Same (hub, BGSound.Instance);
		Assert.Same (hub.gameObject, GameObject.Find ("ForSound"));
		Assert.True (hub.playAreaMusic1.isPlaying);
		hub.playAreaStop ();
		hub.BackGroundStop ();
		Assert.False (hub.playAreaMusic1.isPlaying);
		PlayerPrefs.SetInt ("Flying_Game_Sound", 0);
		hub.playAreaPlay ();
		hub.BackGroundPlay ();
		hub.CheckPoinPlay ();
		hub.BTEffect ();
		Assert.False (hub.playAreaMusic1.isPlaying || hub.BKMusic.isPlaying || hub.CheckPoint.isPlaying || hub.BTSound.isPlaying);
		PlayerPrefs.SetInt ("Flying_Game_Sound", 1);
		hub.BackGroundPlay ();
		hub.BTEffect ();
		Assert.True (hub.BKMusic.isPlaying && hub.BTSound.isPlaying);
	}

	[Fact]
	public void ButtonIsScaledToTheSmallerParentRatioEveryFrame () {
		BTScale scale = GameObject.Find ("PlaneButton").GetComponent<BTScale> ();
		// The button should be 150 x 150 on the 2064 x 900 canvas. After the canvas becomes 1032 x
		// 1200, one frame should bring it to 100 x 100.
		Assert.Equal (new Vector2 (150, 150), scale.GetComponent<RectTransform> ().sizeDelta);
		scale.parentsize.rect = new Rect (0, 0, 1032, 1200);
		Run (1f / 60);
		Assert.Equal (new Vector2 (100, 100), scale.GetComponent<RectTransform> ().sizeDelta);
	}

	[Fact]
	public void BlastThrowsDebrisUpOnce () {
		// Resources.Load returns a bare Object named by its path. Instantiate looks that name up
		// in Resources.prefabs, so the clone gets the Rigidbody and Blast that MainScene
		// registered. The velocity after a second should be (0, 5, 0), set once rather than added
		// up over 60 frames.
		GameObject debris = (GameObject) Object.Instantiate (Resources.Load ("Car_2Blast"), new Vector3 (), Quaternion.identity);
		Run (1);
		Assert.Equal (new Vector3 (0, 5, 0), debris.GetComponent<Rigidbody> ().velocity);
	}

	[Fact]
	public void BombBlastIsGoneAfterTwoSeconds () {
		GameObject bomb = (GameObject) Object.Instantiate (Resources.Load ("Bomb_Blast"), new Vector3 (), Quaternion.identity);
		// At 1.9 s the clone is still alive; by 2.1 s Kill has marked it destroyed, so the bool
		// conversion gives false.
		Run (1.9f);
		Assert.True (bomb);
		Run (0.2f);
		Assert.False (bomb);
	}

	[Fact]
	public void CameraFollowsThePickedCarAndSwingsRoundWhenReversing () {
		// The car comes from the saved selectedCar plus 2, so a value of 0 gives Car_2 at its
		// single spawn point.
		Assert.Equal ("Car_" + (PlayerPrefs.GetInt ("selectedCar") + 2), car.name);
		Assert.Equal (new Vector3 (0, 0.5f, 0), car.transform.position);
		Drive (-36);
		Run (5);
		Transform camera = play.transform;
		Vector3 behind = car.transform.position - camera.position;
		// The last argument of each Assert.Equal is the number of decimal places. After five
		// seconds of reversing, the camera should be 6.4 behind on the flat and 1.9 high, turned
		// to a heading of 140, with a field of view of 45.
		Assert.Equal (6.4f, new Vector3 (behind.x, 0, behind.z).magnitude, 3);
		Assert.Equal (1.9f, camera.position.y, 2);
		Assert.Equal (140, camera.eulerAngles.y, 1);
		Assert.Equal (45, camera.GetComponent<Camera> ().fieldOfView, 3);
	}

	[Fact]
	public void CheckPointPaysTheCarOnlyAndComesBack () {
		GameObject checkPoint = GameObject.FindWithTag ("CheckPoint");
		// Coins persist in the PlayerPrefs file between runs, so only the gain of 10 is checked.
		int coins = PlayerPrefs.GetInt ("CheckCoin");
		// A collider that is not the car's must neither pay nor hide the checkpoint.
		checkPoint.SendMessage ("OnTriggerEnter", GameObject.Find ("CITY").GetComponent<Collider> ());
		Assert.True (checkPoint.activeSelf);
		checkPoint.SendMessage ("OnTriggerEnter", car.GetComponent<Collider> ());
		Assert.Equal (coins + 10, PlayerPrefs.GetInt ("CheckCoin"));
		Assert.True (BGSound.Instance.CheckPoint.isPlaying);
		// The checkpoint stays hidden for 10 seconds: still hidden at 9.9 s, back at 10.1 s.
		Run (9.9f);
		Assert.False (checkPoint.activeSelf);
		Run (0.2f);
		Assert.True (checkPoint.activeSelf);
	}

	[Fact]
	public void FansLiftTheCarAndAHitInFlightHandsControlBack () {
		// Reset so that the click's write of 1 is what gets checked.
		PlayerPrefs.SetInt ("plane", 0);
		drive.PlaneTakeClick ();
		Assert.Equal (1, PlayerPrefs.GetInt ("plane"));
		Assert.Same (drive.planegreen, drive.planeimg.texture);
		Assert.Equal (1, car.GetComponent<Animation> () ["Take 001"].speed);
		Assert.True (drive.booster [0].isPlaying);
		Drive (40);
		Assert.False (controller.isDrive || controller.isSteerControl);
		Assert.True (drive.joystick.activeSelf);
		Run (4);
		Vector3 from = car.transform.position;
		Run (1f / 60);
		// The distance moved in one 1/60 s frame, times 60, gives units per second: about 20 after
		// four seconds of flight.
		Assert.InRange ((car.transform.position - from).magnitude * 60, 19.8f, 20.2f);
		drive.JoyObject.localPosition = new Vector3 (0.1f, 0.6f, 0);
		Run (5);
		// An exact float match: height is held at 40, not just near it.
		Assert.Equal (40, car.transform.position.y);
		Assert.NotEqual (0, car.transform.eulerAngles.y, 0);
		drive.JoyObject.localPosition = new Vector3 ();
		Run (5);
		// eulerAngles reports angles in [0, 360). Checking the sine to one decimal place counts
		// 359.x as well as 0.x as level.
		Assert.Equal (0, System.Math.Sin (car.transform.eulerAngles.x * System.Math.PI / 180), 1);
		Assert.Equal (0, System.Math.Sin (car.transform.eulerAngles.z * System.Math.PI / 180), 1);
		// A Road hit in flight lands the car: the controller switches come back on, the fans run
		// backwards at -1, and the button turns red.
		Hit ("Road");
		Assert.False (drive.IsFlyCar);
		Assert.True (controller.isDrive && controller.isSteerControl);
		Assert.False (drive.joystick.activeSelf || drive.booster [0].isPlaying);
		Assert.Equal (-1, car.GetComponent<Animation> () ["Take 001"].speed);
		Assert.Same (drive.planered, drive.planeimg.texture);
	}

	[Fact]
	public void TakeOffNeedsFansOutAnd38Kmh () {
		// At 40 km/h with the fans in, the car does not take off. With the fans out, 37.9 km/h
		// still does not, and 38 km/h does. A second click in flight closes the fans and ends the
		// flight. A CITY trigger after four seconds of flight also ends it.
		Drive (40);
		Assert.False (drive.IsFlyCar);
		drive.PlaneTakeClick ();
		Drive (37.9f);
		Assert.False (drive.IsFlyCar);
		Drive (38);
		Assert.True (drive.IsFlyCar);
		drive.PlaneTakeClick ();
		Assert.False (drive.IsFlyCar || drive.booster [0].isPlaying);
		Assert.True (controller.isDrive && controller.isSteerControl);
		Assert.Equal (-1, car.GetComponent<Animation> () ["Take 001"].speed);
		drive.PlaneTakeClick ();
		Drive (38);
		Run (4);
		car.SendMessage ("OnTriggerEnter", GameObject.Find ("CITY").GetComponent<Collider> ());
		Assert.False (drive.IsFlyCar || drive.joystick.activeSelf);
		Assert.True (controller.isDrive && controller.isSteerControl);
	}

	[Fact]
	public void FifthCrashBlowsTheCarUpAndEndsTheGame () {
		// At 40 km/h the smoke starts only on the fourth crash. The fifth hides the car and spawns
		// both blasts. The game-over panel follows at 2 seconds and the ad panel at 3.
		Drive (40);
		for (int crash = 1; crash <= 4; crash++) {
			Hit ("CITY");
			Assert.Equal (crash == 4, drive.Smoke [0].isPlaying);
		}
		Assert.True (GameObject.Find ("Collide 1(Clone)"));
		Hit ("CITY");
		Assert.False (car.activeSelf || controller.isSteerControl);
		Assert.True (GameObject.Find (car.name + "Blast(Clone)") && GameObject.Find ("Bomb_Blast(Clone)"));
		Run (1.9f);
		Assert.False (play.gameOverPanel.activeSelf);
		Run (0.2f);
		Assert.True (play.gameOverPanel.activeSelf);
		Assert.False (play.adPanel.activeSelf);
		Run (1);
		Assert.True (play.adPanel.activeSelf);
	}

	[Fact]
	public void CrashesCountFrom30Kmh () {
		// Five hits at 29.9 km/h do nothing, and five at 30.1 km/h blow the car up, so the limit
		// lies between the two.
		Drive (29.9f);
		for (int crash = 1; crash <= 5; crash++) {
			Hit ("CITY");
		}
		Assert.True (car.activeSelf);
		Assert.False (drive.Smoke [0].isPlaying);
		Drive (30.1f);
		for (int crash = 1; crash <= 5; crash++) {
			Hit ("CITY");
		}
		Assert.False (car.activeSelf);
	}

	[Fact]
	public void PassingACheckPointMovesTheRouteOnAndRound () {
		// pass % 3 wraps round: after the third pass, route[0] is the one shown again.
		for (int pass = 1; pass <= 3; pass++) {
			GameObject checkPoint = GameObject.FindWithTag ("CheckPoint");
			car.SendMessage ("OnTriggerEnter", checkPoint.GetComponent<Collider> ());
			Assert.False (checkPoint.activeSelf);
			Assert.Same (play.route [pass % 3], GameObject.FindWithTag ("CheckPoint"));
		}
	}

	[Fact]
	public void RestartReloadsTheLevel () {
		// LoadLevel kills objects at once, so the old car is already false before any frame has
		// run. The PlayArea after the reload is a new instance.
		drive.RestartClick ();
		Assert.False (car);
		Run (0.1f);
		Assert.True (GameObject.FindWithTag ("Player"));
		Assert.NotSame (play, GameObject.Find ("Main Camera").GetComponent<PlayArea> ());
	}
}
