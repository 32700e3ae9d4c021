/*
 * Plays scripted command runs of the host through the bedroom intro and checks the printed text
 * lines. The checks cover the phone prompts in tap and VR mode, the fifteen narration lines, the
 * loading delay and a tap during loading.
 */
using System.Linq;
using Xunit;

public class IntroTests {

	[Fact]
	public void phoneRingsAndAfterTwoSecondsAsksToFindIt () {
		Game game = new Game ("wait 1.9\nshow Phone\nwait 0.3\n");
		// The hint is searched from the show line printed after 1.9 seconds, so it must appear
		// later.
		Assert.True (game.Line ("Look around to find the phone", game.Line ("Phone: active True")) > 0);
	}

	[Fact]
	public void phoneIgnoresATapBeforeItRings () {
		Game game = new Game ("wait 1\nlook Phone\ntrigger\nwait 5\n");
		Assert.Equal (-1, game.Line ("pick up the phone"));
		Assert.Equal (-1, game.Line ("You: Hello"));
	}

	[Fact]
	public void hoverOnThePhoneShowsThePromptAndLeavingRestoresTheHint () {
		Game game = new Game ("wait 3\nlook Phone\nlook\n");
		Assert.EndsWith ("Tap anywhere to pick up the phone", game.lines [1]);
		Assert.EndsWith ("Look around to find the phone", game.lines [2]);
	}

	[Fact]
	public void vrModeAsksForTheTrigger () {
		Game game = new Game ("wait 3\nlook Phone\n", true);
		Assert.EndsWith ("Pull the trigger to pick up the phone", game.lines [1]);
	}

	[Fact]
	public void pickupRunsTheFifteenLinesClosesTheDoorAndAsksToContinue () {
		Game game = new Game (Game.Intro + "show RollUpDoor\n");
		// Lines ending in ": " are the narration text emptied between voices, so they are left
		// out.
		string[] narration = game.lines.Where (l => l.Contains ("NarrationText: ") && !l.EndsWith (": ")).ToArray ();
		Assert.Equal (15, narration.Length);
		Assert.EndsWith ("You: Hello", narration [0]);
		Assert.EndsWith ("General: And officer Good luck.", narration [14]);
		Assert.True (game.Line ("Tap anywhere to continue") > game.Line ("General: And officer"));
		Assert.Contains ("position (0, -3, 0)", game.lines [game.Line ("RollUpDoor:")]);
	}

	[Fact]
	public void triggerShowsLoadingThenAfterFiveSecondsATapLoadsLevel1 () {
		Game game = new Game (Game.Intro + "trigger\nwait 5.5\ntrigger\nwait 0.1\nshow HelicopterView\n");
		int loading = game.Line ("Loading...");
		int start = game.Line ("Tap anywhere to start", loading);
		// Time reads the game time that starts each printed line.
		Assert.True (game.Time (start) - game.Time (loading) >= 5f);
		Assert.Contains ("active True", game.lines [game.Line ("HelicopterView:")]);
	}

	[Fact]
	public void triggerDuringLoadingStartsNoSecondLoad () {
		// A second load would take the next trigger in level 1 on to level 2.
		Game game = new Game (Game.Intro + "trigger\nwait 1\ntrigger\nwait 4.5\ntrigger\nwait 2\ntrigger\nwait 1\n");
		Assert.Equal (-1, game.Line ("Get started, solider!"));
	}
}
