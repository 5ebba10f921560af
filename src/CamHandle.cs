/*
 * Activates one of three cars at random, places it at the first stored position and follows it
 * with a chase camera. FixedUpdate reads the car's rigidbody to set a target yaw and to widen the
 * field of view with speed. LateUpdate then eases the camera's yaw and height toward that target
 * and keeps the camera a set distance behind the car.
 */
using UnityEngine;

public class CamHandle : MonoBehaviour
{    
	public Transform c2;
	public Transform c3;
	public Transform c4;
	public Transform car;

	public Transform parkPlace;
	public Vector3[] CarPosition;

	Vector3 rotationVector ;
	public float distance = 6.4f;
	public float height = 1.4f;
	float rotationDamping = 2.0f;
	float heightDamping = 2.0f;  
	float zoomRacio = 0.5f;


	float DefaultFOV = 40;
	int level;

	// Use this for initialization
	void Start ()
	{
		level=2;
		int rand = Random.Range (0, 3);
		if (rand == 3) {
			rand = 2;
		}
		// The pick is saved to PlayerPrefs and then read back to choose which car to activate.
		PlayerPrefs.SetInt ("selectedCar", rand);

		int selectedCar = PlayerPrefs.GetInt ("selectedCar");
		if (selectedCar == 0) {
			c2.gameObject.SetActive (true);
			car = c2.transform;
		} else if (selectedCar == 1) {
			c3.gameObject.SetActive (true);
			car = c3.transform;
		} else if (selectedCar == 2) {
			c4.gameObject.SetActive (true);
			car = c4.transform;
		}
		car.position = CarPosition [0];
		car.rotation = Quaternion.Euler (0, 0, 0);

	}
	
	void LateUpdate ()
	{
		if (!car) {
			return;
		}			
		
		float wantedRotationAngle = rotationVector.y;
		float wantedHeight = car.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damping times deltaTime is the lerp fraction. At 60 fps, 2 * 1/60 closes about 3% of the
		// remaining gap each frame.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		transform.position = car.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);             
		
		transform.LookAt (car.transform.position + new Vector3 (0, 0.5f, 0));
	}
	
	void FixedUpdate ()
	{		
		if (!car) {		
			return;
		}
		Vector3 localVelocity = car.InverseTransformDirection (car.GetComponent<Rigidbody> ().velocity);
		float velocityz = localVelocity.z;
		
		// While the car moves backward faster than 0.1 along its own forward axis, the target yaw
		// is offset by 140 degrees.
		if (velocityz < -0.1) {
			rotationVector.y = car.eulerAngles.y + 140;
		} else {
			rotationVector.y = car.eulerAngles.y;				
		}
	
		float speed = car.GetComponent<Rigidbody> ().velocity.magnitude;
		// For example, at speed 20 the field of view is 40 + 20 * 0.5 = 50 degrees.
		GetComponent<Camera> ().fieldOfView = DefaultFOV + speed * zoomRacio;
	}
}
