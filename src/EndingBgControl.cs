/*
 * Builds the story screen in Awake from RootControl's root and story types. Root 0 shows the op
 * sprite with the Ending/op text. Any other root plays the ending BGM and picks ed1–ed3 and the
 * matching sprite by story type. The back button shows the icon ad again and routes by root type:
 * 0 goes to Tutorial or Main depending on saved progress, 1 goes to Main and 2 to EndingSelect,
 * both restarting the main BGM.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingBgControl : MonoBehaviour {

	public Sprite op;
	public Sprite ending1;
	public Sprite ending2;
	public Sprite ending3;

	public Text story;

	private int rootType;
	private int storyType;

	TextAsset storyText;


	private int mycharacterID;
	private int myCharacterTimes;

	private string mycharacterIDKey = "mycharacterID";
	private string myCharacterTimesKey = "myCharacterTimes";

	// Use this for initialization
	void Awake () {
		FindObjectOfType<AdManager>().CheckInterstitial();
		FindObjectOfType<AdManager>().SetIconAdVisible(false);
		rootType = FindObjectOfType<RootControl>().getRootType();

		storyType = FindObjectOfType<RootControl>().getStoryType();

		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		// op stays as the background unless an ending branch below replaces it.
		sr.sprite = op;
		if(rootType == 0){
			storyText = Resources.Load("Ending/op")as TextAsset;
		}else{
			// endingBgm
			FindObjectOfType<EndingBgmControl>().play();
			if(storyType == 1){
				storyText = Resources.Load("Ending/ed1")as TextAsset;
				sr.sprite = ending1;
			}else if(storyType == 2){
				storyText = Resources.Load("Ending/ed2")as TextAsset;
				sr.sprite = ending2;
			}else if(storyType == 3){
				storyText = Resources.Load("Ending/ed3")as TextAsset;
				sr.sprite = ending3;
			}
		}

		// storyText is only assigned for root 0 or story types 1–3, so other combinations reach
		// this line with no text loaded.
		FindObjectOfType<HyphenationJpn>().text = "\n\n" + storyText.text;

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void pushBackButton() {
		FindObjectOfType<AdManager>().SetIconAdVisible(true);
		FindObjectOfType<ButtonSeControl>().play();
		// オープニングならタイトルへ
		if(rootType == 0){
			mycharacterID = PlayerPrefs.GetInt(mycharacterIDKey, 0);
			myCharacterTimes = PlayerPrefs.GetInt(myCharacterTimesKey, 0);

			// Both values at their defaults means no progress has been saved, so a new player is
			// sent to the tutorial.
			if(mycharacterID == 0 && myCharacterTimes == 0){
				Application.LoadLevel("Tutorial");
			}else{
				Application.LoadLevel("Main");
			}
		}else if(rootType == 1){
			// 最終話から選択でメインへ
			FindObjectOfType<MainBgmControl>().play();
			Application.LoadLevel ("Main");
		}else if(rootType == 2){
			// エンディングからセレクトに戻る
			FindObjectOfType<MainBgmControl>().play();
			Application.LoadLevel ("EndingSelect");
		}

	}

}
