/*
 * Runs the bear-raising screen. It loads the current character's talk lines and stage data from
 * CSV assets, shows a random line, walks the bear around and lets the player feed it honey.
 * Progress is kept in PlayerPrefs and read in Start; feeding writes the honey count and
 * experience. Update switches between a two-second talk pause and a timed walk cycle through
 * talkTimer and walkTimer, and FixedUpdate plays a blinking evolution sequence driven by
 * animationType. When experience reaches the stage threshold, the bear either evolves to the next
 * id or restarts at id 0 and loads the Ending scene.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;

public class Talk2ButtonsScript : MonoBehaviour {

	public Text talkText;
	public Text honeyCountText;

	public TextAsset[] talkCSVFiles;
	public TextAsset[] charactersDatas;

	public GameObject[] bearSprites;

	public Image hpBar;

	public GameObject wordGameObject;

	/// <summary>
	/// 0 is idle, 1 to 4 are the evolution blink stages stepped in FixedUpdate, and 9 reloads the
	/// bear and ends the sequence.
	/// </summary>
	private int animationType;

	// アニメーション用スプライト保持
	public RuntimeAnimatorController[] waitAnimatorControllers;
	public RuntimeAnimatorController[] walkAnimatorControllers;
	public RuntimeAnimatorController[] eatAnimatorControllers;
	public RuntimeAnimatorController[] talkAnimatorControllers;


	private Hashtable[] talkTable;
	/// <summary>
	/// Stage rows for the current loop; the row index is the character id.
	/// </summary>
	private Hashtable[] charactersTable;
	/// <summary>
	/// Row for mycharacterID, refreshed by UpdateHPBar; GiveHachimitsu reads its threshold and next
	/// id.
	/// </summary>
	private Hashtable characterTable;
	private float defaultHPBarWidth;
	private int mycharacterID;
	private int myCharacterTimes;
	private int honeyCount;
	private int empiricalValue;

	public GameObject BlackBG;

	public GameObject bearGameObject;

	private float animeTimer;
	private GameObject animeBearGameObject;



	/// <summary>
	/// -1 means no talk pause; otherwise it holds the seconds since the last talk or feed.
	/// </summary>
	private float talkTimer;
	private float walkTimer;

	public Vector2[] walkPosition;

	// Use this for initialization
	void Start ()
	{
		animationType = 0;
		talkTimer = -1;
		// Missing keys read as 0, so a first run starts at character 0, with no honey and loop 0.
		mycharacterID = PlayerPrefs.GetInt ("mycharacterID");
		honeyCount = PlayerPrefs.GetInt ("honeyCount");
		myCharacterTimes = PlayerPrefs.GetInt ("myCharacterTimes");
		honeyCountText.text = honeyCount.ToString ();
		LoadMyBear ();
		// Captured before the first UpdateHPBar, which scales the bar from this full width.
		defaultHPBarWidth = hpBar.rectTransform.sizeDelta.x;
		UpdateHPBar ();
		TalkBear ();

		for (int i=0; i<3; i++) {
			walkPosition [i] = new Vector2 (UnityEngine.Random.Range (-0.01f, 0.01f), UnityEngine.Random.Range (-0.01f, 0.01f));	
		}
		WalkStart ();

		// On a first run the opening plays through the Ending scene with root and story type 0,
		// and the key is set so that it plays only once until GiveHachimitsu clears it.
		if (PlayerPrefs.GetInt ("playOPKey") == 0) {
			FindObjectOfType<RootControl> ().setRootType (0);
			FindObjectOfType<RootControl> ().setStoryType (0);
			PlayerPrefs.SetInt ("playOPKey", 1);
			Application.LoadLevel ("Ending");
		}
	}

	private void WalkStart ()
	{
		walkTimer = 0;
		bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = walkAnimatorControllers [mycharacterID];
	}

	// Update is called once per frame
	void Update ()
	{

		// A talk or feed pauses walking: each frame adds time and forces walkTimer to -1, and
		// after more than 2 seconds the bubble is hidden and walking restarts from 0.
		if (talkTimer > 2) {
			talkTimer = -1;
			wordGameObject.SetActiveRecursively (false);
			WalkStart ();
		} else if (talkTimer >= 0) {
			talkTimer += Time.deltaTime;
			walkTimer = -1;
		}

		if (walkTimer >= 0) {
			// Walk cycle: from 0 to 3, 3 to 6 and 6 to 9 seconds the bear moves by that leg's
			// offset every frame; from 10 to 11 seconds the wait animation is set; after 15
			// seconds new offsets are drawn and the cycle restarts.
			if (walkTimer < 3) {
				bearGameObject.transform.Translate (walkPosition [0]);
			} else if (walkTimer < 6) {
				bearGameObject.transform.Translate (walkPosition [1]);
			} else if (walkTimer < 9) {
				bearGameObject.transform.Translate (walkPosition [2]);
			} else if ((int)walkTimer == 10) {
				bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = waitAnimatorControllers [mycharacterID];
			} else if (walkTimer > 15) {
				for (int i=0; i<3; i++) {
					walkPosition [i] = new Vector2 (UnityEngine.Random.Range (-0.01f, 0.01f), UnityEngine.Random.Range (-0.01f, 0.01f));	
				}
			
				WalkStart ();
			}
			// Clamps the position to the square from -1.5 to 1.5 on both axes.
			Vector2 pos = bearGameObject.transform.position;
			if (pos.x > 1.5) {
				pos = new Vector2 (1.5f, pos.y);
			}
			if (pos.x < -1.5) {
				pos = new Vector2 (-1.5f, pos.y);
			}
			if (pos.y > 1.5) {
				pos = new Vector2 (pos.x, 1.5f);
			}
			if (pos.y < -1.5) {
				pos = new Vector2 (pos.x, -1.5f);
			}
			bearGameObject.transform.position = pos;
			walkTimer += Time.deltaTime;
		}



	}

	private void FixedUpdate ()
	{
		// Each step adds a stage amount to animeTimer and flips between the previous and new id's
		// wait animation by animeTimer % 2, so mycharacterID must be at least 1. Stage 1 lasts 150
		// steps, showing the old form 90 and the new 10 of each 100; stage 2 lasts 100 steps with
		// 20-step halves, stage 3 lasts 150 with 10-step halves and stage 4 lasts 60, flipping
		// every 2.
		switch (animationType) {
		case 1:
			animeTimer += 0.02f;
			Debug.Log ("animetimer" + animeTimer % 2);
			if (animeTimer < 3) {
				if (animeTimer % 2 < 1.8) {
					bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = waitAnimatorControllers [mycharacterID - 1];
				} else {
					bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = waitAnimatorControllers [mycharacterID];
				}
			} else {
				animeTimer = 0;
				animationType = animationType + 1;
			}
			break;
		case 2:
			animeTimer += 0.05f;
			Debug.Log ("animetimer" + animeTimer % 2);
			if (animeTimer < 5) {
				if (animeTimer % 2 < 1) {
					bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = waitAnimatorControllers [mycharacterID - 1];
				} else {
					bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = waitAnimatorControllers [mycharacterID];
				}
			} else {
				animeTimer = 0;
				animationType = animationType + 1;
			}
			break;
		case 3:
			animeTimer += 0.1f;
			Debug.Log ("animetimer" + animeTimer % 2);
			if (animeTimer < 15) {
				if (animeTimer % 2 < 1) {
					bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = waitAnimatorControllers [mycharacterID - 1];
				} else {
					bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = waitAnimatorControllers [mycharacterID];
				}
			} else {
				animeTimer = 0;
				animationType = animationType + 1;
			}
			break;
		case 4:
			animeTimer += 0.5f;
			Debug.Log ("animetimer" + animeTimer % 2);
			if (animeTimer < 30) {
				if (animeTimer % 2 < 1) {
					bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = waitAnimatorControllers [mycharacterID - 1];
				} else {
					bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = waitAnimatorControllers [mycharacterID];
				}
			} else {
				animeTimer = 0;
				animationType = 9;
			}
			break;
		case 9:
			BlackBG.SetActiveRecursively (false);
			LoadMyBear ();
			UpdateHPBar ();
			TalkBear ();
			animationType = 0;
			break;
		}
	}

	//花蜜をあげるボタンを押したとき
	public void GiveHachimitsu ()
	{
		// The sound plays even when there is no honey.
		FindObjectOfType<HoneyButtonSeControl> ().play ();
		if (honeyCount > 0) {
			honeyCount--;
			PlayerPrefs.SetInt ("honeyCount", honeyCount);
			// Writes the cached experience plus one; UpdateHPBar reads it back and refreshes
			// characterTable before the threshold check.
			PlayerPrefs.SetInt ("empiricalValue", empiricalValue + 1);
			UpdateHPBar ();
			honeyCountText.text = honeyCount.ToString ();
			bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = eatAnimatorControllers [mycharacterID];

			talkTimer = 0;

			// With a threshold of 10, the tenth feed at this stage triggers the change.
			if (PlayerPrefs.GetInt ("empiricalValue") >= int.Parse (characterTable ["empiricalValue"].ToString ())) {
				if (characterTable ["nextCharacterID"].ToString () == "999") {
					mycharacterID = 0;
					PlayerPrefs.SetInt ("mycharacterID", mycharacterID);
					PlayerPrefs.SetInt ("empiricalValue", 0);
					// myCharacterTimes is capped at 3, so charactersDatas needs at least 4
					// entries.
					if(myCharacterTimes<3){
						myCharacterTimes=myCharacterTimes+1;
					}
					PlayerPrefs.SetInt ("myCharacterTimes", myCharacterTimes);
					LoadMyBear ();
					UpdateHPBar ();
					TalkBear ();
					FindObjectOfType<RootControl> ().setRootType (1);
					FindObjectOfType<RootControl> ().setStoryType (myCharacterTimes);
					// Clearing playOPKey makes Start load the opening again the next time this
					// scene starts.
					PlayerPrefs.SetInt ("playOPKey", 0);
					Application.LoadLevel ("Ending");
				} else {
					// Saves the new id with zero experience, shows the black overlay and starts
					// stage 1; the tables are reloaded in FixedUpdate's final step.
					mycharacterID = int.Parse (characterTable ["nextCharacterID"].ToString ());
					PlayerPrefs.SetInt ("mycharacterID", mycharacterID);
					PlayerPrefs.SetInt ("empiricalValue", 0);
					PlayerPrefs.Save ();
					BlackBG.SetActiveRecursively (true);
					animeTimer = 0;
					animationType = 1;
				}

			}
		}
	}

	//育成画面
	private void LoadMyBear ()
	{
		// Talk files are indexed by character id and stage files by loop count.
		talkTable = LoadCSV (talkCSVFiles [mycharacterID]);
		charactersTable = LoadCSV (charactersDatas [myCharacterTimes]);

		bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = waitAnimatorControllers [mycharacterID];

	}

	//hpバー更新
	private void UpdateHPBar ()
	{
		empiricalValue = PlayerPrefs.GetInt ("empiricalValue");
		characterTable = charactersTable [mycharacterID];
	
		// A float divisor avoids integer division; 3 of 10 gives 0.3, so the bar is 30% of its
		// full width.
		float parsent = empiricalValue / float.Parse (characterTable ["empiricalValue"].ToString ());

		hpBar.rectTransform.sizeDelta = new Vector2 (defaultHPBarWidth * parsent, hpBar.rectTransform.sizeDelta.y);
	}

	//会話機能
	public void TalkBear ()
	{
		Debug.Log ("talkbear");
		FindObjectOfType<ButtonSeControl> ().play ();


		wordGameObject.SetActiveRecursively (true);
		talkTimer = 0;
		// The int Random.Range excludes its maximum, so the index runs from 0 to Length - 2.
		int randomNum = UnityEngine.Random.Range (0, talkTable.Length - 1);
		Debug.Log (talkTable.Length);
		talkText.text = talkTable [randomNum] ["talkText"].ToString ();

		SaveTalkLog (randomNum);
		bearGameObject.GetComponent<Animator> ().enabled = true;
		bearGameObject.GetComponent<Animator> ().runtimeAnimatorController = talkAnimatorControllers [mycharacterID];
	}

	//talkログ保存
	private void SaveTalkLog (int serifNum)
	{
		// Seen line indices are kept per character; a new index is appended and increments the
		// shared talkCount, while a repeated one changes nothing.
		int[] playedTalk = PlayerPrefsX.GetIntArray ("talk" + mycharacterID);
		int serifIndex = Array.IndexOf (playedTalk, serifNum);
		if (serifIndex == -1) {
			Array.Resize (ref playedTalk, playedTalk.Length + 1);
			playedTalk [playedTalk.Length - 1] = serifNum;
			PlayerPrefsX.SetIntArray ("talk" + mycharacterID, playedTalk);
			int talkCount = PlayerPrefs.GetInt ("talkCount");
			PlayerPrefs.SetInt ("talkCount", talkCount + 1);
			Debug.Log ("talkcount" + talkCount);

		}
		Debug.Log ("TalkPersent:" + TalkPersent ());
	}

	//会話済みの％
	private float TalkPersent ()
	{
		int[] playedTalk = PlayerPrefsX.GetIntArray ("talk" + mycharacterID);
		// Total comes from the first row's talkTimes column; 5 seen lines with talkTimes 20 give
		// 0.25.
		float count = float.Parse (talkTable [0] ["talkTimes"].ToString ());
		return playedTalk.Length / count;

	}

	//花蜜をもらうボタンを押したとき
	public void GetHachimitsu ()
	{
		Debug.Log ("get");
		FindObjectOfType<ButtonSeControl> ().play ();

		Application.LoadLevel ("Hunt");
	}

	//図鑑を開くボタンを押したとき
	public void OpenAlbum ()
	{
		Debug.Log ("album");
		FindObjectOfType<ButtonSeControl> ().play ();
		Application.LoadLevel ("Album");
	}

	//データのリセットボタン

	public void DeleteAll ()
	{
		// Clears every stored key; only the in-memory honey count becomes 100, not the stored
		// value or the label.
		PlayerPrefs.DeleteAll ();
		honeyCount = 100;
	}

	//csvロード
	private Hashtable[] LoadCSV (TextAsset csvText)
	{
		Hashtable[] csvTable = new Hashtable[1];
		string[] keys = new string[1];

		// A line ending in a percent sign plus CRLF is cut there with both removed; other lines
		// split only on LF, so a CR stays on their last field.
		string[] lines = csvText.text.Replace ("%\r\n", "\n").Split (new char[]	{ '\n' });
		foreach (var x in lines.Select((value, index) => new {value, index})) {
	//カンマで文を分割
			string[] values = x.value.Split (new char[] { ',' });

			if (x.index == 0) {
		//最初の行は名前になるので取っておく
				keys = values;
		//ハッシュテーブルを一行分にリサイズ
				csvTable = new Hashtable[lines.Length - 1];
			} else {
		//それ以外の行はハッシュテーブルに格納する
				Hashtable ht = new Hashtable ();
				foreach (var y in values.Select((value, index) => new {value, index})) {
					// Hashtable.Add throws on a repeated header name, and a row with more fields
					// than the header throws when indexing keys.
					ht.Add (keys [y.index], y.value);
				}
				csvTable [x.index - 1] = ht;
			}
		}
		return csvTable;
	}
}
