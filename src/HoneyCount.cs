/*
 * Mirrors the PlayerPrefs honey stock on screen: Start loads it, Update redraws it each frame, and
 * AddPoint adds and saves immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoneyCount : MonoBehaviour {

	public Text honeyCountText;
	private int honeyCount;
	private	string honeyCountKey = "honeyCount";
	// Use this for initialization.
	void Start () {
		FindObjectOfType<AdManager>().CheckInterstitial();
		Initialize();
	}
	
	// Update is called once per frame.
	void Update () {
		honeyCountText.text = honeyCount.ToString();
	}
    void Initialize()
    {
		honeyCount = PlayerPrefs.GetInt(honeyCountKey, 0);
	}

    public void AddPoint (int point)
    {
		// The cap is checked before adding, so 9999 plus 5 stores 10004.
		if(honeyCount <= 9999){
			honeyCount += point;
			PlayerPrefs.SetInt(honeyCountKey, honeyCount);
			PlayerPrefs.Save();
		}
	}
}
