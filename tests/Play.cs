/*
 * Test helpers that reset the game's shared static state and load the "Game" scene, so each test
 * starts like a fresh launch. They also capture console output and reach the player's input
 * controller and the HUD. Tests share these statics, which is why test parallelization is turned
 * off for the whole assembly.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene as a new launch: fresh prefs file, time running, the given platform.
/// </summary>
static class Play {
	public static GameScene Load(RuntimePlatform platform = RuntimePlatform.WindowsEditor, bool freshPrefs = true, bool pro = false) {
		if (freshPrefs) FreshPrefs();
		Application.platform = platform;
		Time.timeScale = 1f;
		Input.touches = new Touch[0];
		Input.mouseHeld = false;
		Controller.isProVersion = pro;
		Controller.canPlayStartingAd = true;
		// Sets the private static isInitialized field back to false by reflection, because the
		// field cannot be reached any other way.
		typeof(Controller).GetField("isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		GameScene.Register();
		Engine.Load("Game");
		Program.Frames(1);
		return GameScene.current;
	}

	public static void FreshPrefs() {
		// A new GUID-named file in the temp folder gives each call a prefs store that no earlier
		// test wrote to.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	}

	public static string Log(Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		// The finally block puts the original writer back even if the action throws, so later
		// tests' output is not captured.
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	public static FPSInputController Controls(this GameScene scene) {
		return scene.player.GetComponent<FPSInputController>();
	}

	public static GameController Hud {
		get { return GameController.SharedController(); }
	}
}
