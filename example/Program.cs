// The host's part: loads level "Main" on the stand-in engine and plays one short session at 60
// frames a second, feeding the player's input and printing what the scripts did.
using UnityEngine;

public static class Program {

	/// <summary>
	/// Plays round(seconds * 60) frames of 1/60 s: 0.5 gives 30 frames, 10.1 gives 606.
	/// </summary>
	public static void Run (float seconds) {
		for (int frame = 0; frame < System.Math.Round (seconds * 60); frame++) {
			Time.RunFrame (1f / 60);
		}
	}

	static void Say (string line) {
		System.Console.WriteLine (line);
	}

	public static void Main () {
		// Sound must be on before the load so that the hub plays. SetInt also writes
		// PlayerPrefs.txt.
		PlayerPrefs.SetInt ("Flying_Game_Sound", 1);
		// LoadLevel looks the name up in this dictionary, so the entry must be there first.
		Application.levels ["Main"] = MainScene.Build;
		Application.LoadLevel ("Main");
		// The first frame runs Start on every behaviour; one second lets the camera settle behind
		// the picked car.
		Run (1);
		GameObject car = GameObject.FindWithTag ("Player");
		Transform camera = GameObject.Find ("Main Camera").transform;
		DriveMe drive = car.GetComponent<DriveMe> ();
		Rigidbody body = car.GetComponent<Rigidbody> ();
		Animation fans = car.GetComponent<Animation> ();
		RCCCarControllerV2 controller = car.GetComponent<RCCCarControllerV2> ();
		PlayArea play = camera.GetComponent<PlayArea> ();
		BGSound sound = BGSound.Instance;
		// Only the flat x and z are measured, so the camera's height does not count.
		Vector3 behind = car.transform.position - camera.position;
		Say ($"CamHandle picked {car.name}, standing at {car.transform.position}; the camera is {new Vector3 (behind.x, 0, behind.z).magnitude:F1} behind it, field of view {camera.GetComponent<Camera> ().fieldOfView}");

		sound.playAreaPlay ();
		sound.BTEffect ();
		// The fans must be out before driving: take-off needs them and at least 38 km/h.
		drive.PlaneTakeClick ();
		Say ($"Plane button: music playing {sound.playAreaMusic1.isPlaying}, click sound {sound.BTSound.isPlaying}; fans played at speed {fans ["Take 001"].speed}, boosters on {drive.booster [0].isPlaying}, button {drive.planeimg.texture.name}, \"plane\" {PlayerPrefs.GetInt ("plane")}");

		// 40 / 3.6 is about 11.1 m/s, i.e. 40 km/h, above the 38 km/h take-off speed.
		body.velocity = Vector3.forward * (40 / 3.6f);
		Run (0.5f);
		Say ($"Car controller at {drive.speed:F0} km/h: flying {drive.IsFlyCar}, isDrive {controller.isDrive}, isSteerControl {controller.isSteerControl}, joystick shown {drive.joystick.activeSelf}, field of view {camera.GetComponent<Camera> ().fieldOfView:F1}");

		// 0.5 plus 3.5 makes four seconds of flight before the one second of travel is measured.
		Run (3.5f);
		Vector3 from = car.transform.position;
		Run (1);
		Say ($"Full flight: the car flew from {from} to {car.transform.position}");

		// The knob offset stands in for the stick; the car climbs until it is held at height 40.
		drive.JoyObject.localPosition = new Vector3 (0.1f, 0.6f, 0);
		Run (5);
		Say ($"Joystick pushed: the car climbed to {car.transform.position.y:F1} (held at 40), pitch {car.transform.eulerAngles.x:F0}, heading {car.transform.eulerAngles.y:F0}, roll {car.transform.eulerAngles.z:F0}");
		// Centring the knob lets pitch and roll settle back towards level.
		drive.JoyObject.localPosition = new Vector3 ();
		Run (5);
		Say ($"Joystick centred: pitch {car.transform.eulerAngles.x:F0}, roll {car.transform.eulerAngles.z:F0}, heading {car.transform.eulerAngles.y:F0}");

		GameObject checkPoint = GameObject.FindWithTag ("CheckPoint");
		// With no physics, each side of the trigger is delivered by hand. The checkpoint gets the
		// car's collider and pays coins; the car gets the checkpoint's and moves the route on.
		checkPoint.SendMessage ("OnTriggerEnter", car.GetComponent<Collider> ());
		car.SendMessage ("OnTriggerEnter", checkPoint.GetComponent<Collider> ());
		Say ($"Passed {checkPoint.name}: checkpoint sound {sound.CheckPoint.isPlaying}, coins now {PlayerPrefs.GetInt ("CheckCoin")}, {checkPoint.name} shown {checkPoint.activeSelf}, the route moved on to {GameObject.FindWithTag ("CheckPoint").name}");
		// 10.1 rather than 10 s gets past the checkpoint's 10-second return.
		Run (10.1f);
		Say ($"10 seconds later: {checkPoint.name} shown {checkPoint.activeSelf}");

		drive.PlaneTakeClick ();
		Say ($"Plane button again: fans played at speed {fans ["Take 001"].speed}, boosters on {drive.booster [0].isPlaying}, button {drive.planeimg.texture.name}, flying {drive.IsFlyCar}, gravity {body.useGravity}, isDrive {controller.isDrive}, joystick shown {drive.joystick.activeSelf}");

		Collision hit = new Collision { gameObject = GameObject.Find ("CITY") };
		hit.contacts = new ContactPoint[] { new ContactPoint { point = car.transform.position, thisCollider = car.GetComponent<Collider> () } };
		// Speed is set along the car's heading; crashes count only from 30 km/h.
		body.velocity = car.transform.rotation * Vector3.forward * (40 / 3.6f);
		for (int crash = 1; crash <= 5; crash++) {
			Run (1);
			car.SendMessage ("OnCollisionEnter", hit);
			// Casting to bool uses Object's operator, which is false for null or a destroyed
			// object.
			Say ($"Crash {crash} into CITY at {drive.speed:F0} km/h: smoke puff {(bool) GameObject.Find ("Collide 1(Clone)")}, car smoking {drive.Smoke [0].isPlaying}, car shown {car.activeSelf}");
		}
		// Taken right after the fifth crash, while the debris is still live and findable.
		GameObject debris = GameObject.Find (car.name + "Blast(Clone)");
		// 1.5 s is before the 2-second game-over panel; 2.5 s is after it but before the 3-second
		// ad.
		Run (1.5f);
		Say ($"Blast: {debris.name} thrown up at {debris.GetComponent<Rigidbody> ().velocity}, bomb blast shown {(bool) GameObject.Find ("Bomb_Blast(Clone)")}, isSteerControl {controller.isSteerControl}, game over shown {play.gameOverPanel.activeSelf}");
		Run (1);
		Say ($"2.5 seconds after: bomb blast shown {(bool) GameObject.Find ("Bomb_Blast(Clone)")}, game over shown {play.gameOverPanel.activeSelf}, ad shown {play.adPanel.activeSelf}");
		Run (1);
		Say ($"3.5 seconds after: ad shown {play.adPanel.activeSelf}");

		// The reload kills the old car at once, while the kept hub and its music carry on.
		drive.RestartClick ();
		Run (1);
		// Coins are saved in PlayerPrefs.txt, so each run adds to the last.
		Say ($"RestartClick: level \"Main\" loaded again, old car gone {!car}, CamHandle picked {GameObject.FindWithTag ("Player").name}; sound hub kept {GameObject.Find ("ForSound") == sound.gameObject}, music playing {sound.playAreaMusic1.isPlaying}; coins {PlayerPrefs.GetInt ("CheckCoin")} (they add up over runs)");
	}
}
