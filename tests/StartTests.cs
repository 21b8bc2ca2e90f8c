/*
 * Checks the start: the splash hold, then the opening, the tutorial and Main on a first run, and
 * Main at once on later runs.
 */
using Xunit;

public class StartTests {

	[Fact]
	public void SplashHoldsASecondThenStartsTheMainMusicAndOpensMain () {
		Player.NewDevice (("playOPKey", 1));
		// The splash is still up after 0.9 seconds and gone by 1.1.
		string[] steps = Player.Play ("wait 0.9", "wait 0.2");
		Assert.Contains ("== Splash ==", steps [1]);
		Assert.Contains ("sound: MainBgm plays", steps [2]);
		Assert.Contains ("== Main ==", steps [2]);
		Assert.Matches ("Word: \"(Honey please!|It is dark in this pot.|I am a little bear.)\"", steps [2]);
		Assert.Contains ("Bear: animation char0 walk", steps [2]);
	}

	[Fact]
	public void FirstRunPlaysTheOpeningOnceThenTheTutorial () {
		Player.NewDevice ();
		string[] steps = Player.Play ("wait 1.2", "press pushBackButton", "press pushButton");
		Assert.Contains ("EndingBg: sprite op", steps [1]);
		Assert.Contains ("Story: \"\\n\\nA little bear climbed", steps [1]);
		Assert.Contains ("== Tutorial ==", steps [2]);
		Assert.Contains ("== Main ==", steps [3]);

		// A second start reads the progress back.
		steps = Player.Play ("wait 1.2");
		// This run had no NewDevice, so it reads back the prefs the run before saved on quit.
		Assert.Contains ("== Main ==", steps [1]);
	}
}
