/*
 * Runs the bear-raising screen. It loads the current character's talk lines and stage thresholds
 * from CSV assets, switches the bear between wait, walk, eat and talk animator controllers, and
 * saves progress in PlayerPrefs. Start picks the character by scene. LoadMyBear must run before
 * UpdateHPBar and TalkBear, because both read the loaded tables. Update runs a cycle of talking
 * and then walking, driven by talkTimer and walkTimer. GiveHachimitsu feeds honey and raises
 * experience, then either starts FixedUpdate's evolution flicker or ends the story.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using UnityEngine.UI;

public class ButtonsScript : MonoBehaviour {

	public Text talkText;
	public Text honeyCountText;
	/// <summary>
	/// Indexed by character ID; each CSV row carries a talkText, and LoadCSV reads talkTimes from
	/// row 0.
	/// </summary>
	public TextAsset[] talkCSVFiles;
	/// <summary>
	/// Indexed by myCharacterTimes; each CSV holds one row per character ID with its empiricalValue
	/// threshold and nextCharacterID.
	/// </summary>
	public TextAsset[] charactersDatas;
	public GameObject[] bearSprites;
	public Image hpBar;
	public GameObject wordGameObject;
	public GameObject BlackBG;
	/// <summary>
	/// All four controller arrays are indexed by character ID, so each needs an entry for every ID
	/// the CSVs can name.
	/// </summary>
	public RuntimeAnimatorController[] waitAnimatorControllers;
	public RuntimeAnimatorController[] walkAnimatorControllers;
	public RuntimeAnimatorController[] eatAnimatorControllers;
	public RuntimeAnimatorController[] talkAnimatorControllers;
	public Text persentText;

	/*アニメーションを判断するためのものてすs*/
	int animationType;
	private Hashtable[] talkTable;
	private Hashtable[] charactersTable;
	private Hashtable characterTable;
	/// <summary>
	/// Captured once in Start before the first scaling and used as the 100% width.
	/// </summary>
	private float defaultHPBarWidth;
	private int mycharacterID;
	private int myCharacterTimes;
	private int honeyCount;
	private int empiricalValue;
	
	public GameObject bearGameObject;
	private float animeTimer;
	private GameObject animeBearGameObject;
	/// <summary>
	/// -1 means no talk is showing; from 0 it counts seconds until the bubble closes after 2.
	/// </summary>
	private float talkTimer;
	/// <summary>
	/// Negative pauses walking; otherwise it holds the seconds elapsed in the 15-second walk cycle.
	/// </summary>
	private float walkTimer;
	/// <summary>
	/// Per-frame step offsets, one for each 3-second walk leg; indices 0 to 2 are written, so the
	/// array needs at least three elements.
	/// </summary>
	public Vector2[] walkPosition;
	
	public bool test;
	public TextAsset testCharactersData;
	

	//CSV読み込み処理
	private	Hashtable[] LoadCSV(TextAsset csvText) {
		Hashtable[] returnTable = new Hashtable[1];
		String[] keys  = new String[1];

		String[] lines  = csvText.text.Replace("%\r\n", "\n").Split(new char[] {'\n'});
		lines.Select((value, index) => new {value, index}).ToList().ForEach(m => {

			String[] values  = m.value.Split(new char[] {','});
			if(m.index == 0){
				keys = values;
				returnTable = new Hashtable[lines.Length-1];
			}else{

				Hashtable row = new Hashtable();
				values.Select((value, index) => new {value, index}).ToList().ForEach(n => {
					row.Add(keys[n.index],n.value);

				});
				returnTable[m.index-1] = row;
			}

		});

		return returnTable;
	}


	/// <summary>
	/// Reloads both tables for the current mycharacterID and myCharacterTimes and resets the wait
	/// animator; the test flag swaps in testCharactersData.
	/// </summary>
	private void LoadMyBear(){
		talkTable = LoadCSV(talkCSVFiles[mycharacterID]);
		if(test){
			charactersTable = LoadCSV(testCharactersData);
		}else{
			charactersTable = LoadCSV(charactersDatas[myCharacterTimes]);
		}

		bearGameObject.GetComponent<Animator>().runtimeAnimatorController = waitAnimatorControllers[mycharacterID];
	}
	
	/// <summary>
	/// Scales the bar by saved experience over the current character's threshold. For example, 15
	/// of 60 on a 200-wide bar gives 0.25 and a width of 50. It also refreshes characterTable,
	/// which GiveHachimitsu reads.
	/// </summary>
	private void UpdateHPBar(){
		empiricalValue = PlayerPrefs.GetInt("empiricalValue");
		characterTable = charactersTable[mycharacterID];
		float persent = empiricalValue/float.Parse(characterTable["empiricalValue"].ToString());
		hpBar.rectTransform.sizeDelta = new Vector2(defaultHPBarWidth*persent, hpBar.rectTransform.sizeDelta.y);
	}

	
	// Use this for initialization
	void Start () {
		animationType = 0;
		talkTimer = -1f;
		// In Main, the saved own bear and honey stock are used; any other scene shows the
		// character saved under talkCharacterID with a fixed stock of 9999.
		if(Application.loadedLevelName == "Main"){
			//遷移元を判断し、メインならPlayerPrefsから、そうでなければ任意のものを
			mycharacterID = PlayerPrefs.GetInt("mycharacterID");
			honeyCount = PlayerPrefs.GetInt("honeyCount");
		}else{
			mycharacterID = PlayerPrefs.GetInt("talkCharacterID");
			honeyCount = 9999;
		}
		myCharacterTimes = PlayerPrefs.GetInt("myCharacterTimes");
		honeyCountText.text = honeyCount.ToString();

		LoadMyBear();
		defaultHPBarWidth = hpBar.rectTransform.sizeDelta.x;
		UpdateHPBar();
		// TalkBear sets talkTimer to 0. The first Update then holds walkTimer at -1, so WalkStart
		// below only takes effect after the 2-second talk.
		TalkBear();
		// Random steps of up to 0.01 per axis per frame.
		for(int i=0;i<3;i++){
			walkPosition[i] = new Vector2(UnityEngine.Random.Range(-0.01f,0.01f),UnityEngine.Random.Range(-0.01f,0.01f));
		}
		WalkStart();


		// A playOPKey of 0 means the Ending scene has not yet been shown from here. The code
		// records 1 and loads it with route and story type 0.
		if(PlayerPrefs.GetInt("playOPKey") == 0){
			FindObjectOfType<RootControl>().setRootType(0);
			FindObjectOfType<RootControl>().setStoryType(0);
			PlayerPrefs.SetInt("playOPKey", 1);
			Application.LoadLevel("Ending");
		}
	}
	
	private void WalkStart() {
		walkTimer = 0f;
		bearGameObject.GetComponent<Animator>().runtimeAnimatorController = walkAnimatorControllers[mycharacterID];
		animeNum = 0;
	}
	private int animeNum;
	/// <summary>
	/// Only character 7 faces its walking direction, flipping its x scale by the sign of the
	/// current leg's x step; a zero step keeps the last facing. Every other ID is set unflipped.
	/// </summary>
	private void characterRotate() {

		Vector2 pos = walkPosition[animeNum];
		switch(mycharacterID){
			case 7:
				//pengin
				if(pos.x<0){
					bearGameObject.transform.localScale = new Vector2(1,1);
				}
				if(pos.x>0){
					bearGameObject.transform.localScale = new Vector2(-1,1);
				}
				break;
			default:
				bearGameObject.transform.localScale = new Vector2(1,1);
				break;
		}

	}
	/// <summary>
	/// Pre-evolution ID that FixedUpdate alternates with during the flicker.
	/// </summary>
	private int oldCharacterID;	
	// Update is called once per frame
	void Update () {
		
		/*トークを話してからのフェーズ遷移*/
		if (talkTimer > 2) {
			talkTimer = -1f;
			wordGameObject.SetActiveRecursively(false);
			WalkStart();
		} else if(talkTimer >= 0) {
			talkTimer += Time.deltaTime;
			walkTimer = -1;
		}

		/*散歩中の処理*/
		if (walkTimer >= 0) {
			// Legs run 0–3 s with step 0, 3–6 s with step 1 and 6–9 s with step 2. After 9 s the
			// bear stands, gets the wait animator during second 10, and after 15 s draws new steps
			// and restarts.
			if(walkTimer < 3){
				animeNum = 0;
			}else if(walkTimer < 6){
				animeNum = 1;
			}else if(walkTimer < 9){
				animeNum = 2;
			}

			if(walkTimer < 9){
					bearGameObject.transform.Translate(walkPosition[animeNum]);

				characterRotate();

			}else if (((int)walkTimer) == 10) {
					bearGameObject.GetComponent<Animator>().runtimeAnimatorController = waitAnimatorControllers[mycharacterID];
			}else if(walkTimer > 15){
				for(int i=0;i<3;i++){
					walkPosition[i] = new Vector2(UnityEngine.Random.Range(-0.01f,0.01f),UnityEngine.Random.Range(-0.01f,0.01f));
				}
				WalkStart();
			}

			// Clamps the bear to x in [-1.5, 1.5] and y in [-1, 1] on every walking frame.
			Vector2 bearPosition = bearGameObject.transform.position;
			if(bearPosition.x > 1.5){
				bearPosition = new Vector2(1.5f, bearPosition.y);
			}
			if(bearPosition.x < -1.5){
				bearPosition = new Vector2(-1.5f,bearPosition.y);
			}
			if(bearPosition.y > 1){
				bearPosition = new Vector2(bearPosition.x, 1f);
			}
			if(bearPosition.y < -1){
				bearPosition = new Vector2(bearPosition.x, -1f);
			}
			bearGameObject.transform.position = bearPosition;
			walkTimer += Time.deltaTime;
		}
	}
	
	void FixedUpdate() {
		// Stages 1 to 4 swap the wait animator between the old and new IDs, with a growing
		// increment per call. Stage 1 takes 150 calls and shows the new form only while
		// animeTimer%2 is at least 1.8. Stage 2 takes 100 calls and swaps every 20. Stage 3 takes
		// 150 calls and swaps every 10. Stage 4 takes 60 calls and swaps every 2.
		switch (animationType) {
		case 1:
			animeTimer += 0.02f;
			Debug.Log("animetimer"+animeTimer%2);
			if(animeTimer<3){
				if(animeTimer%2<1.8){
					bearGameObject.GetComponent<Animator>().runtimeAnimatorController = waitAnimatorControllers[oldCharacterID];
				}else{
					bearGameObject.GetComponent<Animator>().runtimeAnimatorController = waitAnimatorControllers[mycharacterID];
				}
			}else{
				animeTimer = 0;
				animationType++;


			}
			break;

		case 2:
			animeTimer += 0.05f;
			Debug.Log("animetimer"+animeTimer%2);
			if(animeTimer<5){
				if(animeTimer%2<1){
					bearGameObject.GetComponent<Animator>().runtimeAnimatorController = waitAnimatorControllers[oldCharacterID];
				}else{
					bearGameObject.GetComponent<Animator>().runtimeAnimatorController = waitAnimatorControllers[mycharacterID];
				}
			}else{
				animeTimer = 0;
				animationType++;


			}
			break;
		case 3:
			animeTimer += 0.1f;
			Debug.Log("animetimer"+animeTimer%2);
			if(animeTimer<15){
				if(animeTimer%2<1){
					bearGameObject.GetComponent<Animator>().runtimeAnimatorController = waitAnimatorControllers[oldCharacterID];
				}else{
					bearGameObject.GetComponent<Animator>().runtimeAnimatorController = waitAnimatorControllers[mycharacterID];
				}
			}else{
				animeTimer = 0;
				animationType++;
			}
			break;

		case 4:
			animeTimer += 0.5f;
			Debug.Log("animetimer"+animeTimer%2);
			if(animeTimer<30){
				if(animeTimer%2<1){
					bearGameObject.GetComponent<Animator>().runtimeAnimatorController = waitAnimatorControllers[oldCharacterID];
				}else{
					bearGameObject.GetComponent<Animator>().runtimeAnimatorController = waitAnimatorControllers[mycharacterID];
				}
			}else{
				animeTimer = 0;
				animationType = 9;
			}
			break;
		// Ends the flicker by reloading tables for the new ID, refreshing the bar and talk, and
		// returning from this object's audio to the main BGM.
		case 9:
			BlackBG.SetActiveRecursively(false);
			LoadMyBear();
			UpdateHPBar();
			TalkBear();
			animationType = 0;
			FindObjectOfType<MainBgmControl>().play();
			audio.Stop();
			break;

		}
		
	}
	
	/// <summary>
	/// Only Main spends honey and saves experience, written as the cached empiricalValue plus 1;
	/// other scenes refill to 9999 and just play eating and talk timing.
	/// </summary>
	public void GiveHachimitsu() {
		FindObjectOfType<HoneyButtonSeControl>().play();
		if(honeyCount > 0){
			if(Application.loadedLevelName == "Main"){
				honeyCount--;
				PlayerPrefs.SetInt("empiricalValue",empiricalValue+1);

				UpdateHPBar();
				PlayerPrefs.SetInt("honeyCount", honeyCount);
			}else{
				honeyCount = 9999;
			}
			honeyCountText.text = honeyCount.ToString();

		
			bearGameObject.GetComponent<Animator>().runtimeAnimatorController = eatAnimatorControllers[mycharacterID];

			talkTimer = 0f;

			// Reaching the threshold in Main either ends the story when nextCharacterID is 999 or
			// evolves the bear.
			if(PlayerPrefs.GetInt("empiricalValue") >= int.Parse(characterTable["empiricalValue"].ToString()) && Application.loadedLevelName == "Main") {
				FindObjectOfType<MainBgmControl>().stop();
				audio.Play();
				// Story end: the bear resets to ID 0 with 0 experience, and myCharacterTimes
				// rises, capped at 3, to choose the next characters CSV. playOPKey 0 makes the
				// next Start in Main go to Ending.
				if(characterTable["nextCharacterID"].ToString() == "999"){
					mycharacterID = 0;
					
					PlayerPrefs.SetInt("mycharacterID", mycharacterID);
					PlayerPrefs.SetInt("empiricalValue",0);

					if(myCharacterTimes < 3){
						myCharacterTimes ++;
					}
					PlayerPrefs.SetInt("myCharacterTimes",myCharacterTimes);
					
					LoadMyBear();
					UpdateHPBar();
					TalkBear();
					FindObjectOfType<RootControl>().setRootType(1);
					FindObjectOfType<RootControl>().setStoryType(myCharacterTimes);
			PlayerPrefs.SetInt("playOPKey", 0);
					Application.LoadLevel("Ending");
				}else{
					//ここで進化の処理をする
					oldCharacterID = mycharacterID;
					mycharacterID = int.Parse(characterTable["nextCharacterID"].ToString());

					PlayerPrefs.SetInt("mycharacterID", mycharacterID);
					PlayerPrefs.SetInt("empiricalValue",0);
					PlayerPrefs.Save();
					
					BlackBG.SetActiveRecursively(true);
					animeTimer = 0;
					animationType = 1;
				}


			}

		}
	}
	
	public void TalkBear(){
		Debug.Log("talkbear");
		FindObjectOfType<ButtonSeControl>().play();
		wordGameObject.SetActiveRecursively(true);
		talkTimer = 0f;

		// The int overload of Random.Range excludes its upper bound, so talkNum runs from 0 to
		// talkTable.Length-2.
		int talkNum = UnityEngine.Random.Range(0,talkTable.Length-1);
		Debug.Log(talkTable.Length);
		talkText.text = talkTable[talkNum]["talkText"].ToString();
		SaveTalkLog(talkNum);

		bearGameObject.GetComponent<Animator>().enabled = true;
		bearGameObject.GetComponent<Animator>().runtimeAnimatorController = talkAnimatorControllers[mycharacterID];


		// For example, 6 heard lines with talkTimes 20 show 30.0%.
		if(Application.loadedLevelName == "Talk2") {
			persentText.text = (TalkPersent()*100f).ToString("0.0")+"%";
		}

	}

	/// <summary>
	/// Appends a line index to this character's heard list only if absent, so repeated lines are
	/// not counted. The global talkCount rises once per new line.
	/// </summary>
	private void SaveTalkLog(int serifNum) {
		int[] talkArray = PlayerPrefsX.GetIntArray("talk"+mycharacterID);
		int serifIndex = Array.IndexOf(talkArray, serifNum);

		if(serifIndex == -1){
			Array.Resize(ref talkArray, talkArray.Length + 1);
			talkArray[talkArray.Length - 1] = serifNum;
			PlayerPrefsX.SetIntArray("talk"+mycharacterID, talkArray);

			int talkCount = PlayerPrefs.GetInt("talkCount");
			PlayerPrefs.SetInt("talkCount", talkCount + 1);
			Debug.Log("talkcount"+talkCount);
		}
		
		Debug.Log("TalkPersent:"+TalkPersent());

	}	
	/// <summary>
	/// Heard count divided by talkTimes from the first talk row. This is float division, so a
	/// talkTimes of 0 gives infinity or NaN rather than an exception.
	/// </summary>
	private float TalkPersent() {
		int[] talkArray = PlayerPrefsX.GetIntArray("talk"+mycharacterID);
		float talkLength = float.Parse(talkTable[0]["talkTimes"].ToString());

		return talkArray.Length/talkLength;
	}
	
	public void GetHachimitsu() {
		Debug.Log("get");
		FindObjectOfType<ButtonSeControl>().play();
		Application.LoadLevel("Hunt");
	}
	
	public void OpenAlbum() {
		FindObjectOfType<AdManager>().CheckInterstitial();
		Debug.Log("album");
		FindObjectOfType<ButtonSeControl>().play();
		Application.LoadLevel("Album");
	}
	
	/// <summary>
	/// Wipes every saved key; only the in-memory stock becomes 100, and nothing is written back.
	/// </summary>
	public void DeleteAll() {
		PlayerPrefs.DeleteAll();
		honeyCount = 100;
	}
	
	public void share(){
		StartCoroutine(ShareProcess());
	}

	private IEnumerator ShareProcess(){
		Application.CaptureScreenshot("screenShot.png"); // Takes a screenshot and saves it to the specified filename (always in PNG format)
		// Waits 0.1 s so the screenshot file exists before its persistentDataPath path is passed
		// to SocialConnector.
		yield return new WaitForSeconds(0.1f); // Wait until screenshot file is generated

		// フィード上に表示される文言に設定
		string text = "壺にハマったクマさんを育てて救え！無料キモかわ育成シミュレーションゲーム\n#ツボくま物語\n";
		string url = "https://play.google.com/store/apps/details?id=com.example.honeygame";
		string texture_url = Application.persistentDataPath + "/screenShot.png";

		SocialConnector.Share (text, url, texture_url);

	}

	public void back(){
		Application.LoadLevel("Album");
	}
	
}
