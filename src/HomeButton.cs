/*
 * Back button that plays the button sound, then loads Main.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour {

	public void backButton() {
		FindObjectOfType<ButtonSeControl>().play();
		Application.LoadLevel ("Main");
	}
}
