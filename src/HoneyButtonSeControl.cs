/*
 * Keeps an AudioSource alive across scene loads and plays or stops it for the honey button.
 */
using UnityEngine;

public class HoneyButtonSeControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
	}
	
	public void play(){
		audio.Play ();
	}
	public void stop(){
		audio.Stop ();
	}

}
