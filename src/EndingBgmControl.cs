/*
 * Plays this object's AudioSource across scene loads, first stopping the MainBgmControl music so
 * the two tracks don't overlap.
 */
using UnityEngine;

public class EndingBgmControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
	}
	
	public void play(){
		FindObjectOfType<MainBgmControl> ().stop ();
		audio.Play ();
	}
	public void stop(){
		audio.Stop ();
	}

}
