using UnityEngine;

/// <summary>
/// Main music; it stops the ending music first. Persists across scenes.
/// </summary>
public class MainBgmControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
	}
	
	public void play(){
		FindObjectOfType<EndingBgmControl> ().stop ();
		audio.Play ();
	}
	public void stop(){
		audio.Stop ();
	}

}
