/*
 * Shows the talk lines of the character chosen in the album, read from talkCharacterID. Start
 * loads that character's CSV, shows a random line and displays the share of its lines already
 * seen. Each TalkBear call picks another line, updates the percentage and logs the line under the
 * same PlayerPrefs keys as the raising screen, so both screens share one played-line list per
 * character.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using System;

public class TalkButtonsScript : MonoBehaviour {

	public Text talkText;
	public Text honeyCountText;

	public TextAsset[] talkCSVFiles;
	public TextAsset[] charactersDatas;
	
	public Image hpBar;
	public Text persentText;


	private Hashtable[] talkTable;
	private Hashtable[] charactersTable;
	private Hashtable characterTable;
	private float defaultHPBarWidth;
	private int mycharacterID;
	private int myCharacterTimes;
	private int honeyCount;
	private int empiricalValue;

	// Use this for initialization
	void Start ()
	{
		mycharacterID = PlayerPrefs.GetInt ("talkCharacterID");

		// The honey label shows a fixed 9999 on this screen.
		honeyCount = 9999;
		myCharacterTimes = PlayerPrefs.GetInt ("myCharacterTimes");
		honeyCountText.text = honeyCount.ToString ();

		LoadMyBear ();
		TalkBear ();
		// Overwrites the figure TalkBear just set, so it includes the line logged during Start.
		persentText.text = (TalkPersent () * 100).ToString () + "%";

	}

	// Update is called once per frame
	void Update ()
	{
	}

	//花蜜をあげるボタンを押したとき
	public void GiveHachimitsu ()
	{
	}

	//育成画面
	private void LoadMyBear ()
	{
		talkTable = LoadCSV (talkCSVFiles [mycharacterID]);
		charactersTable = LoadCSV (charactersDatas [myCharacterTimes]);
	}

	//hpバー更新
	private void UpdateHPBar ()
	{
		empiricalValue = PlayerPrefs.GetInt ("empiricalValue");
		characterTable = charactersTable [mycharacterID];
	
		float parsent = empiricalValue / float.Parse (characterTable ["empiricalValue"].ToString ());
	

		hpBar.rectTransform.sizeDelta = new Vector2 (defaultHPBarWidth * parsent, hpBar.rectTransform.sizeDelta.y);
	}

	//会話機能
	public void TalkBear ()
	{
		Debug.Log ("talkbear");

		// Picks an index from 0 to Length - 2, as the int Random.Range excludes its maximum.
		int randomNum = UnityEngine.Random.Range (0, talkTable.Length - 1);
		Debug.Log (talkTable.Length);
		talkText.text = talkTable [randomNum] ["talkText"].ToString ();
		
		// Computed before SaveTalkLog, so the figure leaves out the line just shown when that line
		// is new.
		persentText.text = (TalkPersent () * 100).ToString () + "%";
		SaveTalkLog (randomNum);

	}
	//talkログ保存
	private void SaveTalkLog (int serifNum)
	{
		int[] playedTalk = PlayerPrefsX.GetIntArray ("talk" + mycharacterID);
		int serifIndex = Array.IndexOf (playedTalk, serifNum);
		if (serifIndex == -1) {
			Array.Resize (ref playedTalk, playedTalk.Length + 1);
			playedTalk [playedTalk.Length - 1] = serifNum;
			PlayerPrefsX.SetIntArray ("talk" + mycharacterID, playedTalk);
			int talkCount = PlayerPrefs.GetInt ("talkCount");
			PlayerPrefs.SetInt ("talkCount", talkCount + 1);
			Debug.Log ("length" + talkCount);

		
		}
		Debug.Log ("TalkPersent:" + TalkPersent ());
	}
	//会話済みの％
	private float TalkPersent ()
	{
		int[] playedTalk = PlayerPrefsX.GetIntArray ("talk" + mycharacterID);

		// 8 seen lines with talkTimes 40 give 0.2, displayed as 20%.
		float count = float.Parse (talkTable [0] ["talkTimes"].ToString ());
		return playedTalk.Length / count;

	}

	//花蜜をもらうボタンを押したとき
	public void GetHachimitsu ()
	{
		Debug.Log ("get");
	}

	//図鑑を開くボタンを押したとき
	public void OpenAlbum ()
	{
		Debug.Log ("album");
	}

	//データのリセットボタン

	public void DeleteAll ()
	{
		PlayerPrefs.DeleteAll ();
		honeyCount = 100;
	}

	public void Back ()
	{
		Application.LoadLevel ("Album");
	}

	//csvロード
	private Hashtable[] LoadCSV (TextAsset csvText)
	{
		Hashtable[] csvTable = new Hashtable[1];
		string[] keys = new string[1];

		// The header row gives the keys and each later line becomes one Hashtable, with the same
		// percent-CRLF handling as the raising screen.
		string[] lines = csvText.text.Replace ("%\r\n", "\n").Split (new char[]		{ '\n' });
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
					ht.Add (keys [y.index], y.value);
				}
				csvTable [x.index - 1] = ht;
			}
		}
		return csvTable;
	}
}
