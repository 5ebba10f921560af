/*
 * Drives a car that can unfold fans and fly. Once the fans are out and speed reaches 38, the car
 * turns off gravity, takes control away from RCCCarControllerV2 and flies under joystick pitch,
 * yaw and roll. Pressing the button again, or striking CITY or Road during flight, brings it back
 * to ground driving. Fast hits on CITY objects build toward a crash.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DriveMe : MonoBehaviour {


	public ParticleSystem [] booster;
	public ParticleSystem [] Smoke;

	public RawImage planeimg;
	public Texture planegreen;
	public Texture planered;

	/// <summary>
	/// This is the flight speed. Each take-off click or forced landing resets it to 3, and in
	/// flight it moves by 0.1 per frame toward moveMaxSpeed.
	/// </summary>
	float moveSkySpeed = 3;
	float moveMaxSpeed = 20;
	float moveMinspeed = 10;


	public float currentsteer;
	public float speed;
	public Transform JoyObject;
	public GameObject CamObject;
	public bool IsFlyCar;
	/// <summary>
	/// IsFan means the fans are out. IsTriger means StartSkyFly has finished and flight is
	/// established. The forced landings require both of these along with IsFlyCar.
	/// </summary>
	bool IsFan;
	bool IsTriger;
	public bool DestroyFan;
	public bool IsMainFan;
	int collisionCount;
	public GameObject joystick;
	GameObject SO;
	BGSound BGS;

	GameObject goPlay;
	PlayArea PA;


	void Start () {

		goPlay = GameObject.Find ("MainCamera");
		if(goPlay) {
			PA = goPlay.GetComponent<PlayArea> ();
		}

		foreach (ParticleSystem boost in booster) {
			boost.Stop ();
		}

		foreach (ParticleSystem smoke in Smoke) {
			smoke.Stop ();
		}
		StartCoroutine ("joystickdelay");

	}
	IEnumerator joystickdelay() {
		joystick.SetActive (false);
		yield return new WaitForSeconds (0.01f);
		joystick.SetActive (false);
	}
	void Update () {

		// Velocity magnitude times 3.6 is the speed value that the take-off threshold of 38 and
		// the crash threshold of 30 are compared against.
		speed = GetComponent<Rigidbody> ().velocity.magnitude * 3.6f;


		if (!IsFlyCar) {
			// On the ground, the joystick only fills currentsteer. For example, x = 0.5 gives 10.
			float joyx = (JoyObject.transform.localPosition.x) * 20f; 
			currentsteer = joyx;


			// IsFlyCar is set at once, so this take-off block runs once per flight, and
			// StartSkyFly completes the change three seconds later.
			if (IsFan && !IsMainFan && speed >= 38) {
				GetComponent<Rigidbody> ().useGravity = false; 
				StartCoroutine ("StartSkyFly");
				IsFlyCar = true;

				GameObject go = GameObject.FindWithTag ("Player");
				if (go) {
					RCCCarControllerV2 carscript = go.GetComponent <RCCCarControllerV2>();
					if (carscript) {
						carscript.isDrive = false;
						carscript.isSteerControl = false;
						joystick.SetActive (true);
					}
				}
			}
		} else {
			currentsteer = 0;
			// Speed climbs by 0.1 per frame until it passes 20, then hovers around 20. Starting
			// from 3, that takes about 170 frames.
			if (moveSkySpeed <= moveMaxSpeed) {
				moveSkySpeed += 0.1f;
			} else {
				moveSkySpeed -= 0.1f;
			}
			transform.Translate (Vector3.forward * Time.deltaTime * moveSkySpeed);
			float joyx = JoyObject.transform.localPosition.x;
			// Each frame, joystick x yaws by half its value and rolls the opposite way, and y
			// pitches by a third. For example, x = 2 gives 1 degree of yaw and -1 degree of roll.
			float y = joyx / 2;
			float z = -joyx / 2;
			float joyy = JoyObject.transform.localPosition.y;
			float x = -joyy / 3;
			transform.Rotate (x, y, z); 

			// With the stick centred, pitch and roll ease toward level. An angle above 180 targets
			// 360, so 350 heads for 360 rather than swinging back through 180.
			if (JoyObject.transform.localPosition.x == 0) {
				if (JoyObject.transform.localPosition.y == 0 && IsTriger) { 
					float angle = 0;
					float angle2 = 0;
					if (transform.eulerAngles.x > 180) {
						angle2 = 360;
					}
					if (transform.eulerAngles.z > 180) {
						angle = 360;
					}
					Vector3 dir = new Vector3 (angle2, transform.eulerAngles.y, angle);
					transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, dir, Time.deltaTime*1);
				}
			}



		}
		if (transform.position.y > 40) {
			transform.position = new Vector3 (transform.position.x, 40, transform.position.z);
		}
	}
	public void RestartClick(){
		Application.LoadLevel ("Main");
	}
	/// <summary>
	/// Toggles take-off and landing. Each call flips the saved plane value and the button texture:
	/// 1 shows green and 0 shows red.
	/// </summary>
	public void PlaneTakeClick(){
		int plane = PlayerPrefs.GetInt ("plane");
		if (plane == 0) {
			planeimg.texture = planegreen;
			PlayerPrefs.SetInt ("plane", 1);
		} else {
			planeimg.texture = planered;
			PlayerPrefs.SetInt ("plane", 0);
		}
		moveSkySpeed=3;
		// The fan animation plays forward to open the fans, and FanFlag arms DestroyFan after 3
		// seconds. The landing branch plays the animation in reverse and gives control back to the
		// car controller.
		if (!IsFan) {
			GetComponent<Animation> () ["Take 001"].speed = 1;
			GetComponent<Animation> ().Play ("Take 001");
			foreach (ParticleSystem boost in booster) {
				boost.Play ();
			}
			IsFan = true;
			StartCoroutine ("FanFlag");
		} else if(IsFan){
			GetComponent<Animation> () ["Take 001"].speed = -1;
			GetComponent<Animation> ().Play ("Take 001");
			GetComponent<Rigidbody> ().useGravity = true; 
			GetComponent<Rigidbody> ().isKinematic = false; 
			foreach (ParticleSystem boost in booster) {
				boost.Stop ();
			}
			IsFlyCar = false;
			IsFan = false;
			IsTriger = false;
			DestroyFan = false;
			StopCoroutine ("StartSkyFly");
			StopCoroutine ("FanFlag");

			GameObject go = GameObject.FindWithTag ("Player");
			if (go) {
				RCCCarControllerV2 carscript = go.GetComponent <RCCCarControllerV2>();
				if (carscript) {
					carscript.isDrive = true;
					carscript.isSteerControl = true;
					joystick.SetActive (false);
				}
			}

		}

	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag =="CITY" || collision.gameObject.tag =="Road") {	   
			// Once DestroyFan is armed, a fan collider hitting CITY or Road ends flight only if
			// IsMainFan is set. This path leaves DestroyFan, the texture and the animation
			// unchanged.
			if (DestroyFan) {
				if (collision.contacts [0].thisCollider.gameObject.tag == "FAN") {
					if (IsMainFan) {
						GetComponent<Rigidbody> ().useGravity = true; 
						GetComponent<Rigidbody> ().isKinematic = false; 
						IsFlyCar = false;
						IsFan = false;
						IsTriger = false;
						StopCoroutine ("StartSkyFly");
						StopCoroutine ("FanFlag");

						GameObject go = GameObject.FindWithTag ("Player");
						if (go) {
							RCCCarControllerV2 carscript = go.GetComponent <RCCCarControllerV2>();
							if (carscript) {
								carscript.isDrive = true;
								carscript.isSteerControl = true;
								joystick.SetActive (false);
							}
						}
					}
				}
			}
			// Hitting CITY or Road during established flight forces a landing and also resets the
			// button to red, the saved plane value to 0 and the flight speed to 3.
			if (IsFan && IsFlyCar && IsTriger) {
				planeimg.texture = planered;
				PlayerPrefs.SetInt ("plane", 0);
				GetComponent<Animation> () ["Take 001"].speed = -1;
				GetComponent<Animation> ().Play ("Take 001");
				GetComponent<Rigidbody> ().useGravity = true; 
				GetComponent<Rigidbody> ().isKinematic = false; 
				moveSkySpeed=3;
				foreach (ParticleSystem boost in booster) {
					boost.Stop ();
				}
				IsFlyCar = false;
				IsFan = false;
				IsTriger = false;
				DestroyFan = false;
				StopCoroutine ("StartSkyFly");
				StopCoroutine ("FanFlag");

				GameObject go = GameObject.FindWithTag ("Player");
				if (go) {
					RCCCarControllerV2 carscript = go.GetComponent <RCCCarControllerV2>();
					if (carscript) {
						carscript.isDrive = true;
						carscript.isSteerControl = true;
						joystick.SetActive (false);
					}
				}
			}

		}

		if (collision.gameObject.tag == "CITY") {

			ContactPoint point1 = collision.contacts [0];

			GameObject smoke = Instantiate (Resources.Load ("Collide 1"), point1.point, Quaternion.identity) as GameObject;

			Destroy (smoke, 0.5f);
			// Every CITY contact spawns short-lived smoke. Only hits at speed 30 or more raise
			// collisionCount and leave a tire effect.
			if (speed >= 30) {
				collisionCount++;
				gameOver ();
				GameObject stire = Instantiate (Resources.Load ("TirePop"), point1.point, Quaternion.identity) as GameObject;
				Destroy (stire, 5);
			}


		}

	}

	/// <summary>
	/// At four counted hits the damage smoke starts. At five, blasts spawn for the matching car
	/// name, PlayArea runs its game-over coroutines and the car is deactivated.
	/// </summary>
	void gameOver() {
		if (collisionCount >= 4) {
			foreach (ParticleSystem smoke in Smoke) {
				smoke.Play ();
			}

			if(collisionCount >= 5) {
				joystick.SetActive(false);
				if(gameObject.name=="Car_2")
					Instantiate (Resources.Load ("Car_2Blast"),transform.position,transform.rotation);
				else if(gameObject.name=="Car_3")
					Instantiate (Resources.Load ("Car_3Blast"),transform.position,transform.rotation);
				else if(gameObject.name=="Car_4")
					Instantiate (Resources.Load ("Car_4Blast"),transform.position,transform.rotation);

				Instantiate (Resources.Load ("Bomb_Blast"),transform.position,transform.rotation);

				GameObject go = GameObject.Find ("Main Camera");
				if (go) {
					PlayArea pA = go.GetComponent<PlayArea> ();
					if (pA) {
						GameObject pgo = GameObject.FindGameObjectWithTag ("Player");
						if (pgo) {
							RCCCarControllerV2 carscript = pgo.GetComponent<RCCCarControllerV2> ();
							if (carscript) {
								carscript.isSteerControl = false;
							}
						}
						pA.StartCoroutine ("callGameOver");
						pA.StartCoroutine ("addDisplay");
					}
				}

				gameObject.SetActive(false);
			}
		}
	}


	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "CITY") {
			if (IsFan && IsFlyCar && IsTriger) {
				GetComponent<Animation> () ["Take 001"].speed = -1;
				GetComponent<Animation> ().Play ("Take 001");
				GetComponent<Rigidbody> ().useGravity = true; 
				GetComponent<Rigidbody> ().isKinematic = false; 
				IsFlyCar = false;
				IsFan = false;
				IsTriger = false;
				DestroyFan = false;
				StopCoroutine ("StartSkyFly");
				StopCoroutine ("FanFlag");

				GameObject go = GameObject.FindWithTag ("Player");
				if (go) {
					RCCCarControllerV2 carscript = go.GetComponent <RCCCarControllerV2>();
					if (carscript) {
						carscript.isDrive = true;
						carscript.isSteerControl = true;
						joystick.SetActive (false);
					}
				}
			}
		}
		if (other.gameObject.tag == "CheckPoint") {
			goPlay = GameObject.Find ("Main Camera");
			if(goPlay) {
				PA = goPlay.GetComponent<PlayArea> ();
				if(PA) {
					PA.EnableDisable();
				}
			}
		}
	}

	/// <summary>
	/// After 3 seconds, this holds the body kinematic for 0.1 seconds, sets IsTriger and then
	/// returns the body to physics without gravity.
	/// </summary>
	IEnumerator StartSkyFly() {
		yield return new WaitForSeconds (3);
		if (!IsMainFan) {
			GetComponent<Rigidbody> ().isKinematic = true; 
			IsTriger = true;
			yield return new WaitForSeconds (0.1f);
			GetComponent<Rigidbody> ().isKinematic = false; 
			GetComponent<Rigidbody> ().useGravity = false; 
		}

	}
	IEnumerator FanFlag() {
		yield return new WaitForSeconds (3);
		DestroyFan = true;

	}
}
