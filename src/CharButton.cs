/*
 * Character selection screen with nine buttons. Start reads the saved character ID and a times
 * counter from PlayerPrefs, shows each unlocked character's sprite on its button and marks it in
 * useChar. Each pushCharNN handler acts only when its character is unlocked: it plays the button
 * sound, stores the character's 0-based index under talkCharacterID and loads Talk2. Locked
 * buttons keep their editor sprite and ignore presses.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharButton : MonoBehaviour {

	public Button charButton01;
	public Button charButton02;
	public Button charButton03;
	public Button charButton04;
	public Button charButton05;
	public Button charButton06;
	public Button charButton07;
	public Button charButton08;
	public Button charButton09;

	public Sprite spriteMask;
	public Sprite spriteChar01;
	public Sprite spriteChar02;
	public Sprite spriteChar03;
	public Sprite spriteChar04;
	public Sprite spriteChar05;
	public Sprite spriteChar06;
	public Sprite spriteChar07;
	public Sprite spriteChar08;
	public Sprite spriteChar09;

	private int mycharacterID;
	private int myCharacterTimes;

	private string mycharacterIDKey = "mycharacterID";
	private string myCharacterTimesKey = "myCharacterTimes";
	/// <summary>
	/// Indexed like the buttons, 0 to 8; every entry starts false, meaning locked.
	/// </summary>
	private bool[] useChar = new bool[9];


	// Use this for initialization
	void Start () {

		// populate UI array 
		Button[] charButtons = new Button[] {charButton01, charButton02, charButton03, charButton04, charButton05, charButton06, charButton07, charButton08, charButton09};

		// populate image array
		Sprite[] charSprites = new Sprite[] {spriteChar01, spriteChar02, spriteChar03, spriteChar04, spriteChar05, spriteChar06, spriteChar07, spriteChar08, spriteChar09};


		// Both values default to 0 when nothing has been saved.
		mycharacterID = PlayerPrefs.GetInt(mycharacterIDKey, 0);
		myCharacterTimes = PlayerPrefs.GetInt(myCharacterTimesKey, 0);

		// 持ちキャラを設定
		for(int i = 0; i < 9 ; i++){
			// 0～5キャラは最初から解禁されているので変更
			if(i < 6){
				// Indices 0–5 unlock when times > 0 or the index is at most the saved ID, while
				// 6–8 need the ID alone. After the loop, 6, 7 and 8 also unlock when times exceed
				// 0, 1 and 2. Example: ID 3 with times 2 unlocks indices 0–7 but not 8.
				if(myCharacterTimes > 0 || i <= mycharacterID ){
					// setting character sprite
					charButtons[i].image.sprite = charSprites[i];
					useChar[i] = true;
				}
			// 残りのキャラクターを設定
			}else{
				if(i <= mycharacterID ){
					// setting character sprite
					charButtons[i].image.sprite = charSprites[i];
					useChar[i] = true;
				}
			}
		}
		// 未開放キャラは変更しない
		if(myCharacterTimes > 0){
			// setting character sprite
			charButtons[6].image.sprite = charSprites[6];
			useChar[6] = true;
		}
		if(myCharacterTimes > 1){
			// setting character sprite
			charButtons[7].image.sprite = charSprites[7];
			useChar[7] = true;
		}
		if(myCharacterTimes > 2){
			// setting character sprite
			charButtons[8].image.sprite = charSprites[8];
			useChar[8] = true;
		}

	}



	
	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// The handler's name counts from 01, but the stored ID is 0-based, so each handler must be
	/// wired to the button at the matching index.
	/// </summary>
	public void pushChar01() {
		if(useChar[0]){
			FindObjectOfType<ButtonSeControl>().play();
			PlayerPrefs.SetInt("talkCharacterID", 0);
			Application.LoadLevel ("Talk2");
		}
	}
	public void pushChar02() {
		if(useChar[1]){
			FindObjectOfType<ButtonSeControl>().play();
			PlayerPrefs.SetInt("talkCharacterID", 1);
			Application.LoadLevel ("Talk2");
		}
	}

	public void pushChar03() {
		if(useChar[2]){
			FindObjectOfType<ButtonSeControl>().play();
			PlayerPrefs.SetInt("talkCharacterID", 2);
			Application.LoadLevel ("Talk2");
		}
	}

	public void pushChar04() {
		if(useChar[3]){
			FindObjectOfType<ButtonSeControl>().play();
			PlayerPrefs.SetInt("talkCharacterID", 3);
			Application.LoadLevel ("Talk2");
		}
	}

	public void pushChar05() {
		if(useChar[4]){
			FindObjectOfType<ButtonSeControl>().play();
			PlayerPrefs.SetInt("talkCharacterID", 4);
			Application.LoadLevel ("Talk2");
		}
	}

	public void pushChar06() {
		if(useChar[5]){
			FindObjectOfType<ButtonSeControl>().play();
			PlayerPrefs.SetInt("talkCharacterID", 5);
			Application.LoadLevel ("Talk2");
		}
	}

	public void pushChar07() {
		if(useChar[6]){
			FindObjectOfType<ButtonSeControl>().play();
			PlayerPrefs.SetInt("talkCharacterID", 6);
			Application.LoadLevel ("Talk2");
		}
	}

	public void pushChar08() {
		if(useChar[7]){
			FindObjectOfType<ButtonSeControl>().play();
			PlayerPrefs.SetInt("talkCharacterID", 7);
			Application.LoadLevel ("Talk2");
		}
	}

	public void pushChar09() {
		if(useChar[8]){
			FindObjectOfType<ButtonSeControl>().play();
			PlayerPrefs.SetInt("talkCharacterID", 8);
			Application.LoadLevel ("Talk2");
		}
	}


}
