using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the "Main Camera": moves the checkpoint route on as checkpoints are passed, and shows
/// the game-over and ad panels once the car has blown up.
/// </summary>
public class PlayArea : MonoBehaviour {

	public GameObject[] route;
	public GameObject gameOverPanel;
	public GameObject adPanel;
	int current;

	public void EnableDisable(){
		// Hides the checkpoint just passed and shows the next one, going round.
		route [current].SetActive (false);
		current = (current + 1) % route.Length;
		route [current].SetActive (true);
	}
	IEnumerator callGameOver() {
		yield return new WaitForSeconds (2);
		gameOverPanel.SetActive (true);
	}
	IEnumerator addDisplay() {
		// The ad panel is only shown; no ad service is called.
		yield return new WaitForSeconds (3);
		adPanel.SetActive (true);
	}
}
