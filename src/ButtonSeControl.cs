/*
 * Plays or stops this object's AudioSource for button sounds; the object is kept across scene
 * loads.
 */
using UnityEngine;

public class ButtonSeControl : MonoBehaviour {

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
