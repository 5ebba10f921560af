// Builds level "Main" in code, as its scene file would in Unity, with the inspector values the
// scripts expect. The art is not here: textures and prefabs are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class MainScene {

	/// <summary>
	/// Runs on every LoadLevel("Main"), after LoadLevel has killed each object that is not kept, so
	/// a reload makes a second ForSound. The facts still expect BGSound.Instance and
	/// Find("ForSound") to give the first hub.
	/// </summary>
	public static void Build () {
		GameObject forSound = new GameObject ("ForSound");
		// The four sources are handed out by index: area music, button click, checkpoint sound,
		// background music.
		AudioSource[] tracks = { forSound.AddComponent<AudioSource> (), forSound.AddComponent<AudioSource> (), forSound.AddComponent<AudioSource> (), forSound.AddComponent<AudioSource> () };
		BGSound sound = forSound.AddComponent<BGSound> ();
		sound.playAreaMusic1 = tracks [0];
		sound.BTSound = tracks [1];
		sound.CheckPoint = tracks [2];
		sound.BKMusic = tracks [3];

		RectTransform canvas = new GameObject ("Canvas").AddComponent<RectTransform> ();
		// The facts expect the button at 150 x 150 for this 2064 x 900 canvas, and at 100 x 100
		// for a 1032 x 1200 one.
		canvas.rect = new Rect (0, 0, 2064, 900);
		GameObject button = new GameObject ("PlaneButton");
		button.AddComponent<RectTransform> ();
		BTScale scale = button.AddComponent<BTScale> ();
		scale.parentsize = canvas;
		scale.realwidth = 100;
		scale.realheight = 100;
		RawImage planeimg = button.AddComponent<RawImage> ();
		// The two textures differ only by name. The button starts red, and the facts expect green
		// after the plane button is clicked.
		Texture green = new Texture { name = "planegreen" };
		Texture red = new Texture { name = "planered" };
		planeimg.texture = red;
		GameObject joystick = new GameObject ("Joystick");
		Transform knob = new GameObject ("JoyKnob").transform;

		GameObject[] route = new GameObject[3];
		for (int i = 0; i < route.Length; i++) {
			// Checkpoints stand 30 high at z 150, 300 and 450. Only the first is active, and Find
			// skips inactive objects, so FindWithTag("CheckPoint") gives the one on show.
			route [i] = new GameObject ("CheckPoint" + i) { tag = "CheckPoint" };
			route [i].transform.position = new Vector3 (0, 30, 150 * (i + 1));
			route [i].AddComponent<Collider> ();
			route [i].AddComponent<CheckPointScript> ();
			route [i].SetActive (i == 0);
		}
		// The collision and trigger targets are found by these tags.
		new GameObject ("CITY") { tag = "CITY" }.AddComponent<Collider> ();
		new GameObject ("Road") { tag = "Road" }.AddComponent<Collider> ();

		GameObject camera = new GameObject ("Main Camera");
		camera.AddComponent<Camera> ();
		CamHandle handle = camera.AddComponent<CamHandle> ();
		// The single spawn point, where the facts expect the picked car to stand.
		handle.CarPosition = new Vector3[] { new Vector3 (0, 0.5f, 0) };
		PlayArea play = camera.AddComponent<PlayArea> ();
		play.route = route;
		play.gameOverPanel = new GameObject ("GameOverPanel");
		// Both panels start hidden; PlayArea's coroutines show them 2 and 3 seconds after the
		// blast.
		play.gameOverPanel.SetActive (false);
		play.adPanel = new GameObject ("AdPanel");
		play.adPanel.SetActive (false);

		Transform[] cars = new Transform[3];
		for (int i = 0; i < cars.Length; i++) {
			// The cars are named Car_2 to Car_4 and all start hidden. The facts expect the active
			// Player to be Car_ plus selectedCar plus 2.
			GameObject car = new GameObject ("Car_" + (i + 2)) { tag = "Player" };
			car.AddComponent<Rigidbody> ();
			car.AddComponent<Animation> ();
			car.AddComponent<Collider> ();
			car.AddComponent<RCCCarControllerV2> ();
			DriveMe drive = car.AddComponent<DriveMe> ();
			drive.booster = new ParticleSystem[] { car.AddComponent<ParticleSystem> (), car.AddComponent<ParticleSystem> () };
			drive.Smoke = new ParticleSystem[] { car.AddComponent<ParticleSystem> () };
			drive.planeimg = planeimg;
			drive.planegreen = green;
			drive.planered = red;
			drive.JoyObject = knob;
			drive.joystick = joystick;
			drive.CamObject = camera;
			car.SetActive (false);
			cars [i] = car.transform;
			// The key is the car's name plus "Blast", so instantiating Resources.Load of that name
			// adds a Rigidbody and a Blast to the clone.
			Resources.prefabs [car.name + "Blast"] = debris => {
				debris.AddComponent<Rigidbody> ();
				debris.AddComponent<Blast> ();
			};
		}
		// c2 to c4 are Car_2 to Car_4, in that order.
		handle.c2 = cars [0];
		handle.c3 = cars [1];
		handle.c4 = cars [2];
		// Each Bomb_Blast clone gets DestroyBom; the facts expect it gone after 2 seconds.
		Resources.prefabs ["Bomb_Blast"] = bomb => bomb.AddComponent<DestroyBom> ();
	}
}
