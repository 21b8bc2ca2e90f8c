// Each scene of the game, made in code (no scene files): the objects its scripts find or reference,
// with the fields a scene would set. Art, animations and sounds are blank placeholders named after
// what they show; a sound is named by its object.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>Creates the named scene; the engine stand-in calls it on each load.</summary>
	public static void Build (string scene) {
		typeof (Scenes).GetMethod (scene, BindingFlags.NonPublic | BindingFlags.Static).Invoke (null, null);
	}

	/// <summary>Also the objects that are kept across scenes.</summary>
	static void Splash () {
		Add<Image> ("Splash").sprite = Art ("splash");
		Add<SplashScript> ("SplashScript");
		Add<AdManager> ("AdManager");
		Add<RootControl> ("RootControl");
		WithSound<MainBgmControl> ("MainBgm");
		WithSound<EndingBgmControl> ("EndingBgm");
		WithSound<ButtonSeControl> ("ButtonSe");
		WithSound<HoneyButtonSeControl> ("HoneyButtonSe");
	}

	static void Main () {
		Bear ();
		Add<RecomendButton> ("RecomendButton");
	}

	static void Talk2 () {
		Bear ().persentText = Add<Text> ("Persent");
	}

	/// <summary>The bear screen; its own sound is the growth jingle.</summary>
	static ButtonsScript Bear () {
		ButtonsScript buttons = WithSound<ButtonsScript> ("Jingle");
		buttons.talkCSVFiles = Enumerable.Range (0, 9).Select (i => (TextAsset)Resources.Load ("Talk/talk" + i)).ToArray ();
		buttons.charactersDatas = Enumerable.Range (0, 4).Select (i => (TextAsset)Resources.Load ("Characters/characters" + i)).ToArray ();
		buttons.waitAnimatorControllers = Animations ("wait");
		buttons.walkAnimatorControllers = Animations ("walk");
		buttons.eatAnimatorControllers = Animations ("eat");
		buttons.talkAnimatorControllers = Animations ("talk");
		buttons.walkPosition = new Vector2[3];
		buttons.honeyCountText = Add<Text> ("HoneyCount");
		buttons.hpBar = Add<Image> ("HPBar");
		buttons.hpBar.gameObject.AddComponent<RectTransform> ().sizeDelta = new Vector2 (200, 20);
		buttons.bearGameObject = Add<Animator> ("Bear").gameObject;
		buttons.talkText = Add<Text> ("Word");
		buttons.wordGameObject = buttons.talkText.gameObject;
		Image black = Add<Image> ("BlackBG");
		black.sprite = Art ("black");
		black.gameObject.SetActiveRecursively (false);
		buttons.BlackBG = black.gameObject;
		return buttons;
	}

	static void Hunt () {
		Add<HoneyCount> ("HoneyCount").honeyCountText = Add<Text> ("HoneyCountText");
		SpriteRenderer bee = Add<SpriteRenderer> ("Bee");
		bee.sprite = Art ("bee");
		bee.gameObject.AddComponent<Collider2D> ().radius = 0.4f;
		BeeGenerator generator = Add<BeeGenerator> ("BeeGenerator");
		generator.beeGenerateMax = 10;
		Set (generator, "prefab", Prefab (bee.gameObject));
		Animator effect = Add<Animator> ("Effect");
		effect.gameObject.AddComponent<Attack> ();
		effect.runtimeAnimatorController = new RuntimeAnimatorController { name = "catch", length = 0.5f, endEvent = "OnAnimationFinish" };
		Set (Add<Bee> ("Bee tap"), "prefab", Prefab (effect.gameObject));
		WithSound<SoundEffect> ("CatchSe");
		HomeButton home = Add<HomeButton> ("HomeButton");
		home.gameObject.AddComponent<Collider2D> ();
		home.transform.position = new Vector3 (0, -4.2f, 0);
	}

	static void Album () {
		Add<Compleate> ("Compleate").compCount = Add<Text> ("CompCount");
		Buttons (Add<CharButton> ("CharButton"), "charButton0", "spriteChar0", "char", 9);
		Add<ButtonScript> ("ButtonScript");
	}

	static void EndingSelect () {
		Buttons (Add<EndindSelectButton> ("EndindSelectButton"), "endingButton0", "endingSprite0", "ending", 3);
	}

	static void Ending () {
		EndingBgControl background = Add<EndingBgControl> ("EndingBg");
		background.gameObject.AddComponent<SpriteRenderer> ();
		background.op = Art ("op");
		background.ending1 = Art ("ending1");
		background.ending2 = Art ("ending2");
		background.ending3 = Art ("ending3");
		background.story = Add<Text> ("Story");
		background.story.gameObject.AddComponent<HyphenationJpn> ();
		ScrollPanel panel = Add<ScrollPanel> ("ScrollPanel");
		panel.endingStory = background.story;
		panel.content = background.story.gameObject;
		panel.content.AddComponent<RectTransform> ();
	}

	static void Tutorial () {
		Add<Image> ("Tutorial").sprite = Art ("tutorial");
		Add<TutorialButton> ("TutorialButton");
	}

	/// <summary>
	/// Locked buttons numbered from 1, each showing the mask, and the pictures that open them.
	/// </summary>
	static void Buttons (MonoBehaviour script, string buttonField, string spriteField, string art, int count) {
		for (int i = 1; i <= count; i++) {
			Button button = Add<Button> (buttonField + i);
			button.gameObject.AddComponent<Image> ().sprite = Art ("locked");
			Set (script, buttonField + i, button);
			Set (script, spriteField + i, Art (art + (art == "char" ? i - 1 : i)));
		}
	}

	static T Add<T> (string name) where T : Component, new () {
		return new GameObject (name).AddComponent<T> ();
	}

	static T WithSound<T> (string name) where T : Component, new () {
		T script = Add<T> (name);
		script.gameObject.AddComponent<AudioSource> ();
		return script;
	}

	static Sprite Art (string name) {
		return new Sprite { name = name };
	}

	static RuntimeAnimatorController[] Animations (string state) {
		return Enumerable.Range (0, 9).Select (i => new RuntimeAnimatorController { name = "char" + i + " " + state }).ToArray ();
	}

	/// <summary>A prefab is kept out of the scene: it gets no calls and is not found.</summary>
	static GameObject Prefab (GameObject gameObject) {
		Engine.objects.Remove (gameObject);
		return gameObject;
	}

	/// <summary>Sets a serialized field, private ones too, as a scene file does.</summary>
	static void Set (object script, string field, object value) {
		script.GetType ().GetField (field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue (script, value);
	}
}
