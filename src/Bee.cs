/*
 * On each left click, finds the 2D collider under the cursor. Unless that object is the home
 * button, it spawns the prefab at the object's x/y with z set to 0 and destroys the object. It
 * then adds one honey point, lowers the generator's bee count and plays the sound effect, in that
 * order. HoneyCount, BeeGenerator and SoundEffect are looked up by type on every hit, so each must
 * be present in the scene.
 */
using UnityEngine;
using System.Collections;




public class Bee : MonoBehaviour
{
	// プレハブ
	[SerializeField]
	GameObject prefab;

	SpriteRenderer spRenderer;

	GameObject obj;
	
	public float fadeTime = 0.05f;

	// Use this for initialization
	void Start ()
	{
		spRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0)){
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			Collider2D collider = Physics2D.OverlapPoint(point);

			if (collider) {
				obj = collider.transform.gameObject;
				Debug.Log(obj.name);

				// The home button is told apart only by its object name, so renaming it would let
				// a click destroy it like a bee.
				if(obj.name != "HomeButton"){

					float objX = obj.transform.position.x;
					float objY = obj.transform.position.y;

					Vector3 circlePos = new Vector3(objX, objY, 0);
					// プレハブからインスタンスを生成
					Instantiate(prefab, circlePos, Quaternion.identity);
					
					Destroy(collider.transform.gameObject);
					
					FindObjectOfType<HoneyCount>().AddPoint(1);

					FindObjectOfType<BeeGenerator>().BeeCountDown(1);

					FindObjectOfType<SoundEffect>().playSE();
				}
				
			}
		}
	}
	
	IEnumerator Fade(Collider2D collider2D)
	{
		float alpha = 1;
		
		while(alpha >= 0){
			Debug.Log(alpha);
			spRenderer.color = new Color(spRenderer.color.r, spRenderer.color.g, spRenderer.color.b,  alpha);
			yield return null; // 返す値は特にないのでからっぽ
			alpha -= fadeTime;
		}
	}
}
