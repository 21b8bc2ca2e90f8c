/*
 * Buttons that play the button sound, then load Main or EndingSelect.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
	public void pushHomeButton() {
		FindObjectOfType<ButtonSeControl>().play();
		Application.LoadLevel ("Main");
	}

	public void pushEndingButton() {
		FindObjectOfType<ButtonSeControl>().play();
		Application.LoadLevel ("EndingSelect");
	}


}
