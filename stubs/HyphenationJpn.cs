// Replacement for the outside script HyphenationJpn, which breaks Japanese lines in a UI Text: here
// setting its text sets the Text on the same object as it is.
using UnityEngine;
using UnityEngine.UI;

public class HyphenationJpn : MonoBehaviour {
	public string text {
		set { GetComponent<Text> ().text = value; }
	}
}
