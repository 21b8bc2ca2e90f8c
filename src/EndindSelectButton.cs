/*
 * Ending selection screen. Start unlocks endings 1, 2 and 3 when the saved times counter exceeds
 * 0, 1 and 2, swapping in their sprites. Each selectEndingNN handler acts only when its ending is
 * unlocked: it sets RootControl to root type 2 with story type 1–3, then loads Ending. The back
 * button returns to Album.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndindSelectButton : MonoBehaviour {

	public Button endingButton01;
	public Button endingButton02;
	public Button endingButton03;

	public Sprite endingSprite01;
	public Sprite endingSprite02;
	public Sprite endingSprite03;

	private int myCharacterTimes;

	private string myCharacterTimesKey = "myCharacterTimes";
	private bool[] useEnding = new bool[3];
	// Use this for initialization
	void Start () {
		FindObjectOfType<AdManager>().CheckInterstitial();

		// For example, a count of 2 unlocks the first two endings and leaves the third locked.
		myCharacterTimes = PlayerPrefs.GetInt(myCharacterTimesKey, 0);
		Debug.Log("myc " + myCharacterTimes);
		// 未開放エンディングは変更しない
		if(myCharacterTimes > 0){
			// setting character sprite
			endingButton01.image.sprite = endingSprite01;
			useEnding[0] = true;
		}
		if(myCharacterTimes > 1){
			// setting character sprite
			endingButton02.image.sprite = endingSprite02;
			useEnding[1] = true;
		}
		if(myCharacterTimes > 2){
			// setting character sprite
			endingButton03.image.sprite = endingSprite03;
			useEnding[2] = true;
		}

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void selectEnding01(){
		if(useEnding[0]){
			FindObjectOfType<ButtonSeControl>().play();
			// Root type 2 makes EndingBgControl's back button return here, and the story type
			// picks which ed text and sprite it shows.
			FindObjectOfType<RootControl>().setRootType(2);
			FindObjectOfType<RootControl>().setStoryType(1);
			Application.LoadLevel ("Ending");
		}
	}

	public void selectEnding02(){
		if(useEnding[1]){
			FindObjectOfType<ButtonSeControl>().play();
			FindObjectOfType<RootControl>().setRootType(2);
			FindObjectOfType<RootControl>().setStoryType(2);
			Application.LoadLevel ("Ending");
		}
	}

	public void selectEnding03(){
		if(useEnding[2]){
			FindObjectOfType<ButtonSeControl>().play();
			FindObjectOfType<RootControl>().setRootType(2);
			FindObjectOfType<RootControl>().setStoryType(3);
			Application.LoadLevel ("Ending");
		}
	}

	public void pushBackButton() {
		FindObjectOfType<ButtonSeControl>().play();
		Application.LoadLevel ("Album");
	}
}
