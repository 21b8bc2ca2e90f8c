/*
 * Checks the Hunt scene: how many bees appear, where they appear, how fast they come back, and
 * what a tap on a bee, on the home button or on empty ground gives. Player turns "tap bee" into a
 * tap at the first bee printed, and Player.Bees reads every bee with its position.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HuntTests {

	[Fact]
	public void TheFirstHuntFillsTheScreenThenABeeComesEveryTwoSeconds () {
		Player.NewDevice (("playOPKey", 1));
		// Ten bees is the generator's maximum set in Scenes. Two catches leave eight, and the 1.9
		// and 0.2 second waits bracket the two seconds before the next bee.
		string[] steps = Player.Play ("wait 1.2", "press GetHachimitsu", "tap bee", "tap bee", "wait 1.9", "wait 0.2");
		MatchCollection bees = Player.Bees (steps [2]);
		Assert.Equal (10, bees.Count);
		Assert.All (bees, bee => Assert.InRange (float.Parse (bee.Groups [1].Value), -2.8f, 2.8f));
		Assert.All (bees, bee => Assert.InRange (float.Parse (bee.Groups [2].Value), -3f, 3.2f));
		Assert.Equal (8, Player.Bees (steps [5]).Count);
		Assert.Equal (9, Player.Bees (steps [6]).Count);
	}

	[Fact]
	public void BeesSavedAtLeavingComeBackWithOneForEachTwoSecondsAway () {
		// The time is saved as DateTime.ToBinary text. About ten seconds away, at one bee per two
		// seconds, adds five to the three saved, making eight.
		Player.NewDevice (("playOPKey", 1), ("1stStartUp", 1), ("beeCount", 3), ("beeGenerateTime", DateTime.Now.AddSeconds (-10.2).ToBinary ().ToString ()));
		string[] steps = Player.Play ("wait 1.2", "press GetHachimitsu");
		Assert.Equal (8, Player.Bees (steps [2]).Count);
	}

	[Fact]
	public void CatchingABeeGivesOneHoneyWhereHomeAndEmptyGroundGiveNone () {
		Player.NewDevice (("playOPKey", 1));
		// The catch effect runs a 0.5 second animation, so it is gone after 0.6 seconds. The point
		// 0, -4.2 is where Scenes puts the home button.
		string[] steps = Player.Play ("wait 1.2", "press GetHachimitsu", "tap bee", "wait 0.6", "tap 0 -4.2", "tap 3.5 3.5", "press backButton", "press GiveHachimitsu");
		Match bee = Player.Bees (steps [2]) [0];
		Assert.Equal (9, Player.Bees (steps [3]).Count);
		Assert.Contains ("HoneyCountText: \"1\"", steps [3]);
		Assert.Contains ("Effect(Clone): animation catch at (" + bee.Groups [1] + ", " + bee.Groups [2] + ")", steps [3]);
		Assert.Contains ("sound: CatchSe plays", steps [3]);
		Assert.DoesNotContain ("Effect(Clone)", steps [4]);
		foreach (string step in new string[] { steps [5], steps [6] }) {
			Assert.Equal (9, Player.Bees (step).Count);
			Assert.Contains ("HoneyCountText: \"1\"", step);
			Assert.DoesNotContain ("CatchSe", step);
		}
		Assert.Contains ("HoneyCount: \"1\"", steps [7]);
		Assert.Contains ("HoneyCount: \"0\"", steps [8]);
	}
}
