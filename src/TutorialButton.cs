/*
 * Hides the persistent icon ad while the tutorial is open, then shows it again and loads the Main
 * scene when the button is pressed.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour {
	

	void Start () {
		//IconAD
		FindObjectOfType<AdManager>().SetIconAdVisible(false);
	}

	public void pushButton(){
		FindObjectOfType<AdManager>().SetIconAdVisible(true);

		Application.LoadLevel ("Main");
	}
}
