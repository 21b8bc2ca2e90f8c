using UnityEngine;
using System.Collections;

public class SplashScript : MonoBehaviour {

	float startTime;
	// Use this for initialization
	void Start () {
		startTime = Time.time;//GetTime
		StartCoroutine(Coroutine());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator Coroutine(){
		
		// Holds the splash for at least one second before Main loads.
		while ((Time.time - startTime) < 1.0f) {//Loop until more than 1s.
			yield return null;//Pass one frame.
		}
		// The music starts before the scene change, so MainBgmControl must already exist here.
		FindObjectOfType<MainBgmControl>().play();
		Application.LoadLevel("Main");
	}
}
