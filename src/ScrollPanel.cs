/*
 * On start, sets the content RectTransform's sizeDelta to (520, 0).
 */
using UnityEngine;

public class ScrollPanel : MonoBehaviour {

	public UnityEngine.UI.Text endingStory;
	public GameObject content;

	// Use this for initialization
	void Start () {
		RectTransform rt = content.GetComponent<RectTransform>();
		rt.sizeDelta = new Vector2(520, 0);
	}
}
