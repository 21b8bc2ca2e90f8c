/*
 * Checks the bear screen in Main: feeding, growing, the end of a cycle, talking, walking, sharing
 * and data reset. Each test starts from progress saved with Player.NewDevice and reads PlayerPrefs
 * back after Program.Main has quit and saved. Steps are indexed as in Player.Play, and the first
 * "wait 1.2" always ends in Main.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BearTests {

	[Fact]
	public void FeedingSpendsOneHoneyForOneExperience () {
		Player.NewDevice (("playOPKey", 1), ("honeyCount", 1));
		// The HP bar is 200 wide in Scenes, and for the first character three experience reach
		// growth (see the next test). One experience therefore shows 200 / 3 = 66.666…, which the
		// two-decimal format prints as 66.67.
		string[] steps = Player.Play ("wait 1.2", "press GiveHachimitsu", "press GiveHachimitsu");
		Assert.Contains ("HoneyCount: \"0\"", steps [2]);
		Assert.Contains ("HPBar: width 66.67", steps [2]);
		Assert.Contains ("Bear: animation char0 eat", steps [2]);
		Assert.Contains ("sound: HoneyButtonSe plays", steps [2]);

		// With no honey only the sound.
		Assert.Contains ("sound: HoneyButtonSe plays", steps [3]);
		Assert.Contains ("HPBar: width 66.67", steps [3]);
		Assert.Equal (0, PlayerPrefs.GetInt ("honeyCount"));
		Assert.Equal (1, PlayerPrefs.GetInt ("empiricalValue"));
	}

	[Fact]
	public void TheThresholdGrowsTheBearIntoItsNextCharacter () {
		Player.NewDevice (("playOPKey", 1), ("honeyCount", 1), ("empiricalValue", 2));
		// Two saved experience plus one feed reaches growth, so the black screen and the jingle
		// show at once. After ten seconds BlackBG is gone from the print, because PrintScreen
		// skips inactive objects.
		string[] steps = Player.Play ("wait 1.2", "press GiveHachimitsu", "wait 10");
		Assert.Contains ("BlackBG: image black", steps [2]);
		Assert.Contains ("sound: MainBgm stops", steps [2]);
		Assert.Contains ("sound: Jingle plays", steps [2]);
		Assert.DoesNotContain ("BlackBG", steps [3]);
		Assert.Contains ("Bear: animation char1 talk", steps [3]);
		Assert.Matches ("Word: \"(I grew a little!|My paws are sticky.|Is that a bee\\?)\"", steps [3]);
		Assert.Contains ("HPBar: width 0", steps [3]);
		Assert.Contains ("sound: MainBgm plays", steps [3]);
		Assert.Equal (1, PlayerPrefs.GetInt ("mycharacterID"));
	}

	[Fact]
	public void TheLastCharacterEndsTheCycleWithItsEndingStory () {
		Player.NewDevice (("playOPKey", 1), ("honeyCount", 1), ("mycharacterID", 5), ("empiricalValue", 4));
		// With character 5 and four experience, one feed ends the cycle in the Ending scene. The
		// first back shows the opening story, and the second returns to Main with character 0.
		string[] steps = Player.Play ("wait 1.2", "press GiveHachimitsu", "press pushBackButton", "press pushBackButton");
		Assert.Contains ("EndingBg: sprite ending1", steps [2]);
		Assert.Contains ("The bear grew round", steps [2]);
		Assert.Contains ("sound: EndingBgm plays", steps [2]);
		Assert.Contains ("sound: EndingBgm stops", steps [3]);
		Assert.Contains ("sound: MainBgm plays", steps [3]);
		Assert.Contains ("EndingBg: sprite op", steps [3]);
		Assert.Contains ("Bear: animation char0", steps [4]);
		Assert.Equal (1, PlayerPrefs.GetInt ("myCharacterTimes"));

		// The count of cycles stops at 3, which keeps the last ending.
		Player.NewDevice (("playOPKey", 1), ("honeyCount", 1), ("mycharacterID", 8), ("empiricalValue", 5), ("myCharacterTimes", 3));
		steps = Player.Play ("wait 1.2", "press GiveHachimitsu");
		Assert.Contains ("EndingBg: sprite ending3", steps [2]);
		Assert.Equal (3, PlayerPrefs.GetInt ("myCharacterTimes"));
	}

	[Fact]
	public void TalkingLogsEachNewLineOnce () {
		Player.NewDevice (("playOPKey", 1));
		// Lines are picked at random, so the test checks the set rather than the order: the saved
		// talk0 list has no repeats, and talkCount equals its length.
		string[] steps = Player.Play ("wait 1.2", "press TalkBear", "press TalkBear", "press TalkBear", "press TalkBear", "press TalkBear");
		Assert.All (steps.Skip (1), step => Assert.Matches ("Word: \"(Honey please!|It is dark in this pot.|I am a little bear.)\"", step));
		Assert.Contains ("Bear: animation char0 talk", steps [5]);
		int[] heard = PlayerPrefsX.GetIntArray ("talk0");
		Assert.Equal (heard.Distinct ().Count (), heard.Length);
		Assert.Equal (heard.Length, PlayerPrefs.GetInt ("talkCount"));
	}

	[Fact]
	public void TheBearWalksWithinItsBoundsAndThePenguinFacesItsWay () {
		Player.NewDevice (("playOPKey", 1));
		// Twenty one-second waits follow the splash. Each print must place the bear inside the
		// bounds with nothing after its position, so the first character never shows as mirrored.
		string[] steps = Player.Play (new string[] { "wait 1.2" }.Concat (Enumerable.Repeat ("wait 1", 20)).ToArray ());
		foreach (string step in steps.Skip (1)) {
			Match bear = Regex.Match (step, @"Bear: animation char0 (\w+) at \((\S+), (\S+)\)(.*)");
			Assert.InRange (float.Parse (bear.Groups [2].Value), -1.5f, 1.5f);
			Assert.InRange (float.Parse (bear.Groups [3].Value), -1f, 1f);
			Assert.Equal ("", bear.Groups [4].Value);
		}
		Assert.Contains ("char0 wait", steps [13]);
		Assert.Contains ("char0 walk", steps [18]);
		Assert.DoesNotContain ("at (0, 0)", steps [6]);

		Player.NewDevice (("playOPKey", 1), ("mycharacterID", 7));
		// Character 7 must face its way: it is mirrored exactly when it stands to the right of the
		// centre.
		string penguin = Player.Play ("wait 1.2", "wait 3") [2];
		float x = float.Parse (Regex.Match (penguin, @"Bear: .* at \((\S+),").Groups [1].Value);
		Assert.Equal (x > 0, penguin.Contains ("mirrored"));
	}

	[Fact]
	public void ShareSendsTheTextTheStoreLinkAndAScreenshot () {
		Player.NewDevice (("playOPKey", 1));
		// The share line is printed during the following short wait, not during the press. The
		// screenshot path lies under the fresh directory that NewDevice made.
		string[] steps = Player.Play ("wait 1.2", "press share", "wait 0.2");
		string screenshot = Path.Combine (Application.persistentDataPath, "screenShot.png");
		Assert.Contains ("#ツボくま物語\\n | https://play.google.com/store/apps/details?id=com.example.honeygame | " + screenshot, steps [3]);
		Assert.True (File.Exists (screenshot));
	}

	[Fact]
	public void DataResetForgetsTheProgressAndFeedsFromAHundred () {
		Player.NewDevice (("playOPKey", 1), ("honeyCount", 5), ("mycharacterID", 3), ("talkCount", 4));
		// After the reset the honey starts at 100, so one feed leaves 99.
		string[] steps = Player.Play ("wait 1.2", "press DeleteAll", "press GiveHachimitsu");
		Assert.Contains ("HoneyCount: \"99\"", steps [3]);
		Assert.Equal (99, PlayerPrefs.GetInt ("honeyCount"));
		Assert.Equal (0, PlayerPrefs.GetInt ("mycharacterID"));
		Assert.Equal (0, PlayerPrefs.GetInt ("talkCount"));
	}
}
