/*
 * Plays this object's AudioSource when playSE is called, for example from a UI event.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour {

	public void playSE(){
		audio.Play();
	}
}
