/*
 * Drives the game through Program.Begin and Program.Command, capturing console output for each
 * call and checking it together with PlayerPrefs, Application.loadedLevel and the live object
 * list. The engine's state is static and shared, so parallel test runs are turned off and the
 * constructor wipes that state before each test. Touch coordinates aim inside the pixel rectangles
 * that BuildScene gives the pause button and the pause-menu textures.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the game from the start, through the start's own scene building, with PlayerPrefs cleared.
public class GameTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so Begin runs once per test, on the first Play
	/// call.
	/// </summary>
	bool begun;

	/// <summary>
	/// DeleteAll replaces the in-memory table, so a PlayerPrefs.txt left by an earlier run is never
	/// read. Destroying every object also makes Frame drop coroutines whose objects are gone.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		foreach (GameObject gameObject in GameObject.all.ToArray ())
			Object.DestroyImmediate (gameObject);
	}

	/// <summary>
	/// The console is redirected on each call, so the result holds only this call's output; the
	/// first call's output also includes Scene 1 and the level select.
	/// </summary>
	string Play (params string[] commands) {
		StringWriter output = new StringWriter ();
		System.Console.SetOut (output);
		if (!begun)
			Program.Begin ();
		begun = true;
		foreach (string command in commands)
			Program.Command (command);
		return output.ToString ();
	}

	/// <summary>
	/// Find skips inactive objects, so this throws when the named object has been deactivated.
	/// </summary>
	static bool Shown (string name) {
		return GameObject.Find (name).GetComponent<GUITexture> ().enabled;
	}

	[Theory]
	[InlineData (1, "Locked: 2 3 4 5 6 7 8 9 10\n")]
	[InlineData (2, "Locked: 3 4 5 6 7 8 9 10\n")]
	[InlineData (10, "Locked:\n")]
	public void LevelSelectLocksEveryLevelFromTheFirstUnclearedOne (int cleared, string locked) {
		// Level 1 is not set here: the scene saves level1Cleared itself, as the first assert
		// shows.
		for (int n = 2; n <= cleared; n++)
			PlayerPrefs.SetInt ("level" + n + "Cleared", 1);
		string output = Play ();
		Assert.Equal (1, PlayerPrefs.GetInt ("level1Cleared"));
		Assert.Contains (locked, output);
		Assert.Contains ("Ad: interstitial", output);
	}

	[Fact]
	public void AnUnlockedLevelSavesItsSettingsAndOpensTheHunt () {
		PlayerPrefs.SetInt ("level3Cleared", 1);
		// The click sound comes before Scene 2 because the load waits until the end of the frame.
		Assert.Contains ("Sound: click\nScene 2\n", Play ("click 3"));
		Assert.Equal (3, PlayerPrefs.GetInt ("currentLevel"));
		Assert.Equal (2, PlayerPrefs.GetInt ("type1Dinos"));
		Assert.Equal (3, PlayerPrefs.GetInt ("type2Dinos"));
		Assert.Equal (110f, PlayerPrefs.GetFloat ("maxTime"));
		Assert.Equal (100f, PlayerPrefs.GetFloat ("healthLoss"));
	}

	[Fact]
	public void ALockedLevelShowsTheDialogAndStays () {
		string output = Play ("click 2");
		Assert.Contains ("Dialog: Locked: This Level is Locked!", output);
		Assert.Equal (1, Application.loadedLevel);
		Assert.False (PlayerPrefs.HasKey ("currentLevel"));
	}

	[Theory]
	[InlineData ("back", true)]
	[InlineData ("escape", false)]
	public void BackAndEscapeLeaveLevelSelectForTheMainMenu (string command, bool crossPromotion) {
		string output = Play (command);
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (crossPromotion, output.Contains ("Ad: cross-promotion icon"));
	}

	[Fact]
	public void AHuntStartsWithTheLevelsTargetTimeAndDinos () {
		PlayerPrefs.SetInt ("level3Cleared", 1);
		Assert.EndsWith ("TARGET: 5  CURRENT: 0  TIME: 110  DINOS: 7\n", Play ("click 3"));
		GameObject[] dinos = GameObject.all.Where (g => g.activeSelf && g.name.StartsWith ("Dino")).ToArray ();
		Assert.Equal (3, dinos.Count (g => g.name == "Dino1"));
		Assert.Equal (4, dinos.Count (g => g.name == "Dino2"));
		Assert.All (dinos, g => Assert.True (g.position.x >= 90 && g.position.x < 250 && g.position.y == 10 && g.position.z >= 90 && g.position.z < 250));
	}

	[Fact]
	public void TheHuntIsLostWhenTheTimerRunsOut () {
		// 99.8 s is 998 frames, not yet enough to use up level 1's 100 s; the next 0.3 s crosses
		// zero.
		Assert.DoesNotContain ("Scene 5", Play ("click 1", "wait 99.8"));
		string output = Play ("wait 0.3");
		Assert.Contains ("Sound: failed\nScene 5\n", output);
		Assert.Equal (5, Application.loadedLevel);
	}

	[Fact]
	public void TheHuntIsLostWhenADinoReachesThePlayer () {
		Assert.EndsWith ("Sound: failed\nScene 5\n", Play ("click 1", "collide"));
	}

	[Fact]
	public void KillingTheTargetCompletesTheLevelAfterTwoSeconds () {
		string output = Play ("click 1", "wait 98", "kill", "kill", "kill", "kill");
		// The hunt starts when the scene is built at the end of the click's frame, so 98 s plus
		// four one-frame kills leaves 100 - 98.4 = 1.6.
		Assert.Contains ("Sound: completed\nTARGET: 4  CURRENT: 4  TIME: 1.6", output);
		output += Play ("wait 1.8");
		Assert.Equal (2, Application.loadedLevel);
		output += Play ("wait 0.3");
		Assert.Equal (4, Application.loadedLevel);
		// Splitting on the text gives two parts only if "Sound: completed" appeared exactly once.
		Assert.Equal (2, output.Split ("Sound: completed").Length);
	}

	[Theory]
	[InlineData ("escape", false)]
	[InlineData ("touch 910 550", true)]
	public void PauseStopsTimeUntilResumed (string pause, bool ads) {
		string output = Play ("click 1", pause, "wait 1");
		// Only the on-screen pause button shows ads; Escape pauses without them.
		Assert.Equal (ads, output.Contains ("Ad: interstitial\nAd: video\n"));
		Assert.EndsWith ("  PAUSED\n", output);
		// The output ends in a newline, so [^2] is the line after the wait and [^3] is the line
		// after the pause; equal lines mean the timer did not move.
		Assert.Equal (output.Split ('\n')[^3], output.Split ('\n')[^2]);
		Assert.True (Shown ("Resume") && Shown ("Replay") && Shown ("MainMenu") && Shown ("Logo") && Shown ("Background"));
		Assert.False (Shown ("PauseButton"));
		Assert.Null (GameObject.Find ("DetectiveGameObject"));
		// (400, 350) falls inside the Resume rectangle, which spans x 380 to 580 and y 340 to 400.
		output = Play ("touch 400 350", "wait 1");
		Assert.DoesNotContain ("PAUSED", output);
		Assert.NotEqual (output.Split ('\n')[^3], output.Split ('\n')[^2]);
		Assert.False (Shown ("Resume") || GameObject.Find ("PauseButton").GetComponent<PauseScript> ().enabled);
		Assert.True (Shown ("PauseButton"));
	}

	[Fact]
	public void MainMenuFromThePauseMenu () {
		// (400, 200) hits MainMenu, which spans y 180 to 240.
		Assert.EndsWith ("Sound: click\nScene 0\n", Play ("click 1", "escape", "touch 400 200"));
	}

	[Fact]
	public void ReplayFromThePauseMenuStartsANewHuntUnpaused () {
		// (400, 280) hits Replay, which spans y 260 to 320; the rebuilt hunt shows a full 100 s
		// again after the 5 s spent.
		Assert.Contains ("Sound: click\nScene 2\nTARGET: 4  CURRENT: 0  TIME: 100  DINOS: 6\n", Play ("click 1", "wait 5", "escape", "touch 400 280"));
		Assert.Contains ("TIME: 99.5", Play ("wait 0.5"));
		Assert.False (GameObject.Find ("PauseButton").GetComponent<PauseScript> ().enabled);
		Assert.True (Shown ("PauseButton"));
	}

	[Fact]
	public void OneSoundManagerLivesAcrossScenes () {
		Play ();
		GameObject soundManager = GameObject.Find ("SoundManager");
		Play ("back", "load 1");
		// Returning to scene 1 builds another SoundManager, yet the list holds just the first one.
		Assert.Same (soundManager, GameObject.all.Single (g => g.name == "SoundManager"));
		Assert.Contains ("Sound: click", Play ("click 1"));
	}
}
