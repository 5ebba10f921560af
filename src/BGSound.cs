/*
 * Keeps one audio object alive across scene loads and offers play and stop calls for music and
 * sound effects. Each play call runs only when the saved "Flying_Game_Sound" setting is 1, while
 * the stop calls act regardless of that setting.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {

	public AudioSource playAreaMusic1;
	public AudioSource BTSound;
	public AudioSource CheckPoint;
	public AudioSource BKMusic;

	bool IsRun;

	public float CurentSpeedEngine;

	float MAXSPEED=80;

	static BGSound instance = null;

	public static BGSound Instance
	{ 
		get {return instance;}
	}

	void Awake()
	{
		// A second copy from a reloaded scene destroys itself, so the first instance and its
		// playing music survive.
		if (instance != null && instance != this)
		{
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start () {

	}

	public void playAreaPlay(){
		if(PlayerPrefs.GetInt("Flying_Game_Sound")==1)
		{
			if (playAreaMusic1.isPlaying == false) {
				playAreaMusic1.Play ();
			}
		}
	}
	public void playAreaStop(){
		playAreaMusic1.Stop ();
	}
	public void BackGroundPlay(){
		if(PlayerPrefs.GetInt("Flying_Game_Sound")==1)
		{
			if (BKMusic.isPlaying == false) {
				BKMusic.Play ();
			}
		}
	}
	public void BackGroundStop(){
		BKMusic.Stop ();
	}	
	public void CheckPoinPlay(){
		if(PlayerPrefs.GetInt("Flying_Game_Sound")==1)
		{
			CheckPoint.Play();
		}
	}
	public void BTEffect(){

		if(PlayerPrefs.GetInt("Flying_Game_Sound")==1)
		{
			BTSound.Play();
		}
	}
}
