// The start: does the engine's part for src/. It loads Splash, then reads one command a line and
// prints the screen after each (see README.md):
//   press <handler>   what a Button's onClick does: calls that public method on the scene's script
//   tap <x> <y>       a touch at that world point for one frame
//   wait <seconds>    that much game time passes
//   quit              (or the end of input) PlayerPrefs saved as on quit
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main (string[] args) {
		Engine.sceneBuilder = Scenes.Build;
		Engine.Boot ("Splash");
		Engine.Frame ();
		PrintScreen ();
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 2 && words [0] == "press") {
				Press (words [1]);
				Frames (2);
			} else if (words.Length == 3 && words [0] == "tap") {
				Engine.Tap (new Vector3 (Number (words [1]), Number (words [2]), 0));
				Frames (2);
			} else if (words.Length == 2 && words [0] == "wait") {
				Frames ((int)Math.Round (Number (words [1]) / Time.deltaTime));
			} else {
				Console.WriteLine ("commands: press <handler>, tap <x> <y>, wait <seconds>, quit");
				continue;
			}
			PrintScreen ();
		}
		Engine.Quit ();
	}

	private static float Number (string word) {
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A press or a tap takes its frame and the next, where the screen shows what it did; after a
	/// frame that loads a scene, one more runs so that the new scene has started.
	/// </summary>
	private static void Frames (int count) {
		bool loaded = false;
		for (int i = 0; i < count || loaded; i++) {
			loaded = Engine.Frame ();
		}
	}

	private static void Press (string handler) {
		foreach (GameObject gameObject in Engine.objects.ToArray ()) {
			foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour> ()) {
				MethodInfo method = script.GetType ().GetMethod (handler, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null && gameObject.activeSelf && !gameObject.kept && script.enabled) {
					method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
		Console.WriteLine ("no button on this screen calls " + handler);
	}

	/// <summary>
	/// The scene's name, then each active object that shows something: its text, sprite, image,
	/// animation, width and, where a tap can hit it or it walks, its place.
	/// </summary>
	private static void PrintScreen () {
		Console.WriteLine ("== " + Application.loadedLevelName + " ==");
		foreach (GameObject gameObject in Engine.objects) {
			Text text = gameObject.GetComponent<Text> ();
			SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
			Image image = gameObject.GetComponent<Image> ();
			Animator animator = gameObject.GetComponent<Animator> ();
			RectTransform rectTransform = gameObject.GetComponent<RectTransform> ();
			Transform transform = gameObject.transform;
			string shown = "";
			if (text != null) {
				shown += " \"" + text.text.Replace ("\n", "\\n") + "\"";
			}
			if (spriteRenderer != null && spriteRenderer.sprite != null) {
				shown += " sprite " + spriteRenderer.sprite.name;
			}
			if (image != null && image.sprite != null) {
				shown += " image " + image.sprite.name;
			}
			if (animator != null && animator.runtimeAnimatorController != null) {
				shown += " animation " + animator.runtimeAnimatorController.name;
			}
			if (rectTransform != null) {
				shown += " width " + Format (rectTransform.sizeDelta.x);
			}
			if (animator != null || gameObject.GetComponent<Collider2D> () != null) {
				shown += " at (" + Format (transform.position.x) + ", " + Format (transform.position.y) + ")";
			}
			if (transform.localScale.x < 0) {
				shown += " mirrored";
			}
			if (gameObject.activeSelf && shown != "") {
				Console.WriteLine ("  " + gameObject.name + ":" + shown);
			}
		}
	}

	private static string Format (float value) {
		return value.ToString ("0.##", CultureInfo.InvariantCulture);
	}
}
