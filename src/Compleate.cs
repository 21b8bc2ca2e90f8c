/*
 * Shows the saved talk count as a completion percentage of a total. The total comes from the first
 * comma-separated field of the first line of the Album/talkNum text resource, falling back to 100
 * if that resource has no lines. A count of zero or less shows "0.0%" without reading the
 * resource.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class Compleate : MonoBehaviour {

	public Text compCount;
	private int talkCount;
	private int talkCountMax = 100;
	private string talkCountKey = "talkCount";

	// Use this for initialization
	void Start () {
		FindObjectOfType<AdManager>().CheckInterstitial();

		talkCount = PlayerPrefs.GetInt(talkCountKey, 0);
		Debug.Log("talkCount " + talkCount);
		if(talkCount <= 0){
			compCount.text = "0.0%";
		}else{

			TextAsset tx = Resources.Load("Album/talkNum") as TextAsset;

			// TextAssetの内容をStringReaderに読み込ませる
			StringReader reader = new StringReader(tx.text);

			while (reader.Peek () > -1) {													// reader.Peekが-1になるまで。つまりファイルの終端まで繰り返す
				string line = reader.ReadLine ();											// 1行ずつ読み込む
				string [] values = line.Split (new char[] { ',' });							// 読み込んだ1行をさらにカンマ区切りで配列valuesに格納

				talkCountMax = int.Parse(values [0]);
				break;
			}


			// 進行度
			float number = (float)talkCount / talkCountMax;

			// The value is truncated to tenths of a percent: 37 / 120 = 0.3083 gives 308, then
			// 30.8. A whole result such as 60 / 120 gives "50", which becomes "50.0".
			int perMille = (int) (number * 1000);
			number = perMille / 10f;
			string str = number.ToString();
			if(str.IndexOf('.') == -1){
				str += ".0";
			}
			compCount.text = str + "%";
		}

	}
	
	// Update is called once per frame
	void Update () {
	}
}
