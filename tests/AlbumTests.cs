/*
 * Drives the Album screen and the screens it opens through Player, which feeds commands to
 * Program.Main and returns one printed chunk per command: index 0 is the start and index k is the
 * output of command k. Each test first saves progress with Player.NewDevice. With playOPKey at 1
 * the start skips the opening, and "wait 1.2" outlasts the splash, so command 1 ends in Main.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AlbumTests {

	[Fact]
	public void CompletionIsTheShareOfAllLinesHeardCutToOneDecimal () {
		// The expected percentages imply 27 lines in all: 26 of 27 is 96.296…%, which shows as
		// 96.2 because the value is cut; rounding would give 96.3.
		foreach ((int talkCount, string shown) in new (int, string)[] { (0, "0.0%"), (26, "96.2%"), (27, "100.0%") }) {
			Player.NewDevice (("playOPKey", 1), ("talk0", "0,1,2"), ("talkCount", talkCount));
			Assert.Contains ("CompCount: \"" + shown + "\"", Player.Play ("wait 1.2", "press OpenAlbum") [2]);
		}
	}

	[Fact]
	public void AnOpenCharacterReplaysItsLinesInTalk2 () {
		Player.NewDevice (("playOPKey", 1), ("mycharacterID", 2), ("honeyCount", 3), ("talk2", "0,1,2"));
		// The locked fourth button must leave Album on screen, and the open third one must move to
		// Talk2. Feeding there shows 9999 honey while the saved count stays at 3.
		string[] steps = Player.Play ("wait 1.2", "press OpenAlbum", "press pushChar04", "press pushChar03", "press GiveHachimitsu", "press back");
		Assert.Contains ("charButton03: image char2", steps [2]);
		Assert.Contains ("charButton04: image locked", steps [2]);
		Assert.Contains ("== Album ==", steps [3]);
		Assert.Contains ("== Talk2 ==", steps [4]);
		Assert.Matches ("Word: \"(The pot feels smaller.|More honey!|I can see the sky.)\"", steps [4]);
		Assert.Contains ("HoneyCount: \"9999\"", steps [4]);
		Assert.Contains ("Persent: \"100.0%\"", steps [4]);
		Assert.Contains ("HoneyCount: \"9999\"", steps [5]);
		Assert.Contains ("== Album ==", steps [6]);
		Assert.Equal (3, PlayerPrefs.GetInt ("honeyCount"));
	}

	[Fact]
	public void CharactersOpenWithCyclesOrWhenReached () {
		// Two completed cycles open the first eight characters. Reaching character 7 alone opens
		// only its button, the eighth, since button i shows character i - 1.
		Player.NewDevice (("playOPKey", 1), ("myCharacterTimes", 2));
		string album = Player.Play ("wait 1.2", "press OpenAlbum") [2];
		Assert.All (Enumerable.Range (1, 8), i => Assert.Contains ("charButton0" + i + ": image char" + (i - 1), album));
		Assert.Contains ("charButton09: image locked", album);

		Player.NewDevice (("playOPKey", 1), ("mycharacterID", 7));
		album = Player.Play ("wait 1.2", "press OpenAlbum") [2];
		Assert.Contains ("charButton08: image char7", album);
		Assert.Contains ("charButton09: image locked", album);
	}

	[Fact]
	public void EndingsOpenWithCompletedCycles () {
		Player.NewDevice (("playOPKey", 1), ("myCharacterTimes", 2));
		// Pressing the locked third ending leaves EndingSelect on screen. The second ending plays
		// its story with the ending music, and back returns to EndingSelect with the main music.
		string[] steps = Player.Play ("wait 1.2", "press OpenAlbum", "press pushEndingButton", "press selectEnding03", "press selectEnding02", "press pushBackButton");
		Assert.Contains ("endingButton02: image ending2", steps [3]);
		Assert.Contains ("endingButton03: image locked", steps [3]);
		Assert.Contains ("== EndingSelect ==", steps [4]);
		Assert.Contains ("EndingBg: sprite ending2", steps [5]);
		Assert.Contains ("Story: \"\\n\\nThe bear grew again", steps [5]);
		Assert.Contains ("sound: EndingBgm plays", steps [5]);
		Assert.Contains ("sound: MainBgm plays", steps [6]);
		Assert.Contains ("== EndingSelect ==", steps [6]);
	}

	[Fact]
	public void AdsShowTheBannerEveryThirdInterstitialTheWallAndHideTheIconAd () {
		Player.NewDevice ();
		string[] steps = Player.Play ("wait 1.2", "press pushBackButton", "press pushButton", "press onRecomendButton", "press OpenAlbum", "press pushHomeButton", "press GetHachimitsu", "press backButton", "press OpenAlbum");
		Assert.Contains ("ad: Banner ad shown at the Bottom", steps [0]);
		Assert.Contains ("ad: icon ad 0 hidden", steps [1]);
		Assert.Contains ("ad: icon ad 0 shown", steps [2]);
		Assert.Contains ("ad: icon ad 0 hidden", steps [2]);
		Assert.Contains ("ad: icon ad 0 shown", steps [3]);
		Assert.Contains ("ad: app promotion wall shown", steps [4]);
		// A fresh device starts with the opening, so the steps run through the opening, the
		// tutorial and then Main. The interstitial must appear after commands 5 and 9 only, both
		// of them presses of OpenAlbum.
		Assert.Equal (new int[] { 5, 9 }, Enumerable.Range (0, steps.Length).Where (i => steps [i].Contains ("ad: interstitial ad shown")));
	}

	[Fact]
	public void NavigationButtonsOpenTheirScreens () {
		Player.NewDevice (("playOPKey", 1));
		string[] steps = Player.Play ("wait 1.2", "press GetHachimitsu", "press backButton", "press OpenAlbum", "press pushEndingButton", "press pushBackButton", "press pushHomeButton");
		// scenes[i] is checked against steps[i + 1], since steps[0] is the Splash printed at the
		// start.
		string[] scenes = { "Main", "Hunt", "Main", "Album", "EndingSelect", "Album", "Main" };
		Assert.All (Enumerable.Range (0, scenes.Length), i => Assert.Contains ("== " + scenes [i] + " ==", steps [i + 1]));
	}
}
