/*
 * Gives its rigidbody one upward impulse of 5 when it starts.
 */
using UnityEngine;

public class Blast : MonoBehaviour {

	void Start () {
		GetComponent<Rigidbody> ().AddForce (new Vector3(0,5,0), ForceMode.Impulse);

	}

}
