using UnityEngine;

public class RecomendButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes the recommend button when the wall ad is not available.
		if(!FindObjectOfType<AdManager>().getWallVisible()){
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void onRecomendButton(){
		FindObjectOfType<AdManager>().ShowWallAd();
	}


}
