/*
 * Tests that build a Game from a script of newline-separated commands (trigger, wait, look, show,
 * back), usually appended to the prefix scripts Game.Intro, ToTent or ToWave. Each test then
 * checks the Game's output lines, either the order of the lines that game.Line locates or the text
 * of a line printed by a show command.
 */
using Xunit;

public class LevelTests {

	[Fact]
	public void rotorSpinsAndTheTentFollowsTheRide () {
		Game game = new Game (Game.Intro + "trigger\nwait 5.5\ntrigger\nwait 1\nshow Rotor\nwait 1\nshow Rotor\nwait 8\n");
		int rotor = game.Line ("Rotor:");
		// The two show Rotor samples taken one second apart must differ, so the rotor is still
		// moving between them.
		Assert.NotEqual (game.lines [rotor], game.lines [rotor + 1]);
		Assert.True (game.Line ("Look around and collect all the weapons and ammos") > rotor);
	}

	[Fact]
	public void pickupsPromptClearAndHideThenTheLevelStartsItsWave () {
		Game game = new Game (Game.ToTent + "look Pickup0\nlook\nlook Pickup0\ntrigger\nshow Pickup0\nlook Pickup1\ntrigger\nlook Pickup2\ntrigger\nlook\nwait 9\nshow Enemy0\n");
		int prompt = game.Line ("Tap to pick up");
		// The line right after the pick-up prompt must end with an empty instruction text, so
		// looking away cleared it.
		Assert.EndsWith ("LoadingInstructions: ", game.lines [prompt + 1]);
		Assert.Contains ("active False", game.lines [game.Line ("Pickup0:")]);
		int loading = game.Line ("Loading the level..");
		// Loading is passed as the second argument, and the match must come after the loading
		// line.
		Assert.True (game.Line ("Tap to shoot!", loading) > loading);
		Assert.Contains ("active True", game.lines [game.Line ("Enemy0:")]);
	}

	[Fact]
	public void triggerFiresAndTheRigPitchesUpAndBack () {
		Game game = new Game (Game.ToWave + "trigger\nwait 0.2\nshow Player/Head\nwait 1\nshow Player/Head\n");
		int head = game.Line ("Player/Head:");
		Assert.True (game.Line ("Fire") >= 0);
		// The head is sampled 0.2 seconds after firing and again one second later. The first pitch
		// must be below -1 and the second above -0.5, so the rig has pitched up and then come
		// back.
		Assert.True (Game.Pitch (game.lines [head]) < -1f);
		Assert.True (Game.Pitch (game.lines [head + 1]) > -0.5f);
	}

	[Fact]
	public void selectorShowsThatWeaponAlone () {
		Game game = new Game (Game.ToWave + "look Selector2\ntrigger\nshow Weapon0\nshow Weapon1\nshow Weapon2\n");
		Assert.Contains ("active False", game.lines [game.Line ("Weapon0:")]);
		Assert.Contains ("active False", game.lines [game.Line ("Weapon1:")]);
		Assert.Contains ("active True", game.lines [game.Line ("Weapon2:")]);
	}

	[Fact]
	public void clearedWaveLeadsToLevel2 () {
		Game game = new Game (Game.ToWave + Game.Shoot + Game.Next + "wait 0.1\n");
		int next = game.Line ("Level1SpawnLocation/Player/Head/NarrationUI/LoadingInstructions: Tap anywhere to go to next level");
		Assert.True (game.Line ("Level2SpawnLocation/Player/Head/NarrationUI/LoadingInstructions: Get started, solider!") > next);
	}

	[Fact]
	public void enemyReachingThePlayerEndsTheGameAndATriggerRetries () {
		Game game = new Game (Game.ToWave + "wait 12\ntrigger\nwait 7\n");
		int over = game.Line ("Game Over!");
		Assert.True (over > 0);
		Assert.True (game.Line ("Look around and collect all the weapons and ammos", over) > over);
	}

	[Fact]
	public void level3SkipsTheCallAndItsClearedWaveEndsTheGame () {
		// Clears the wave on level 1 and then on level 2, waiting 3 seconds between the two.
		string level2 = Game.ToWave + Game.Shoot + Game.Next + "wait 3\n" + Game.Shoot + Game.Next;
		Game game = new Game (level2 + "show Weapon1\nwait 3\n" + Game.Shoot + "wait 8\n");
		// The phone prompt must appear exactly once across all three levels.
		Assert.Equal (1, game.Count ("Look around to find the phone"));
		Assert.True (game.Line ("Level3SpawnLocation/Player/Head/NarrationUI/LoadingInstructions: Get started, solider!") > 0);
		Assert.Contains ("active True", game.lines [game.Line ("Weapon1:")]);
		// The index ^1 is the last output line, so the completion message must come last.
		Assert.EndsWith ("HelicopterView/NarrationUI/LoadingInstructions: Game completed", game.lines [^1]);
	}

	[Fact]
	public void backButtonQuitsTheGame () {
		Game game = new Game ("wait 1\nback\nwait 1\nshow Phone\n");
		// Pressing back must leave these two messages as the final two output lines.
		Assert.Equal ("Back button pressed", game.lines [^2]);
		Assert.Equal ("Application quit", game.lines [^1]);
	}
}
