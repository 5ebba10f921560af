/*
 * A checkpoint trigger reacts when a Player-tagged object enters it. It plays the checkpoint sound
 * through BGSound, adds coins to the saved CheckCoin total and hides itself. The free-mode path
 * adds 10 coins and has the main camera's PlayArea reactivate the checkpoint after 10 seconds. The
 * time-mode path adds 20 coins and calls the PlayArea's EnableDisable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CheckPointScript : MonoBehaviour {
	GameObject forSound;
	BGSound BGS;

	public Text CoinText;
	int coinCount=0;
	int gameMode;

	// Use this for initialization
	void Start () {
		// Sound is optional: if there is no ForSound object, BGS stays null and the trigger plays
		// nothing.
		forSound = GameObject.Find ("ForSound");
		if (forSound) {
			BGS = forSound.GetComponent<BGSound> ();
		}
		gameMode = PlayerPrefs.GetInt ("GameMode");
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag=="Player"){
			if (BGS) {
				BGS.CheckPoinPlay ();
			}
			gameMode = 1;
			if (gameMode == 1) {
				checkPointForFreeMode ();
			} else {
				checkPointForTimeMode ();
			}
			// Deactivating hides the checkpoint; its respawn runs on the camera's PlayArea, which
			// stays active.
			gameObject.SetActive (false);
		}
	}
	void checkPointForFreeMode(){
		GameObject goController = GameObject.Find ("Main Camera");
		if (goController) {
			PlayArea pA = goController.GetComponent<PlayArea> ();
			if (pA) {
				pA.StartCoroutine (Respawn ());
			}
		}
		int coin = PlayerPrefs.GetInt ("CheckCoin");
		coin = coin + 10;
		PlayerPrefs.SetInt ("CheckCoin", coin);
	}
	void checkPointForTimeMode(){
		int coin = PlayerPrefs.GetInt ("CheckCoin");
		coin = coin + 20;
		PlayerPrefs.SetInt ("CheckCoin", coin);

		//playArea
		GameObject goController = GameObject.Find ("Main Camera");
		if (goController) {
			PlayArea pA = goController.GetComponent<PlayArea> ();
			if (pA) {
				pA.EnableDisable ();
			}
		}
	}
	IEnumerator Respawn() {
		yield return new WaitForSeconds (10);
		gameObject.SetActive (true);
	}
}
