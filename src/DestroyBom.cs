/*
 * Removes its own game object two seconds after it starts.
 */
using UnityEngine;

public class DestroyBom : MonoBehaviour {

	void Start () {
		Destroy (gameObject, 2);
	}

}
