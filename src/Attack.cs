/*
 * Destroys its own game object whenever OnAnimationFinish is invoked.
 */
using UnityEngine;

public class Attack : MonoBehaviour {

	void OnAnimationFinish()
	{
		Destroy(this.gameObject);
	}

}
