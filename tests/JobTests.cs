using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the example's scene as the host plays it.
/// </summary>
public class JobTests {
	[Fact]
	public void SceneStartShowsStoredValuesAndRemovesFlagsCollectedBefore() {
		Play.FreshPrefs();
		Controller.SetHighScore(5);
		Controller.SetFlagCollected(Constants.CollectableType.kCollectableJapan);
		GameScene scene = Play.Load(freshPrefs: false);

		Assert.Equal(1, Controller.GetGamePlayCount());
		Assert.Equal(new[] { "0", "5" }, new[] { Play.Hud.killsLabel.text, Play.Hud.highScoreLabel.text });
		Assert.False(Play.Hud.zombieAlertLabel.gameObject.activeSelf || Play.Hud.pauseGroup.activeSelf || Play.Hud.flagCollection.gameObject.activeSelf);
		Assert.True(scene.flags[0] == null && scene.flags.Skip(1).All(f => f));
		Assert.Equal(new[] { "1", "0" }, new[] { Play.Hud.flagCollection.japanLabel.text, Play.Hud.flagCollection.usaLabel.text });
	}

	[Fact]
	public void ButtonsReachThePlayerOnlyWhileTimeRunsAndTheFlagPanelIsClosed() {
		GameScene scene = Play.Load();
		scene.buttons.BulletPressed();
		scene.buttons.ReloadPressed();
		scene.buttons.GunChangePressed();
		Assert.True(scene.Controls().firing && scene.Controls().zooming && scene.Controls().gun == 1);

		scene.buttons.PausePressed();
		scene.buttons.JumpPressed();
		scene.buttons.BackPackPressed();
		Assert.False(scene.Controls().jumping || Play.Hud.flagCollection.gameObject.activeSelf);
		scene.buttons.ResumePressed();
		scene.buttons.BackPackPressed();
		scene.buttons.RunPressed();
		scene.buttons.PausePressed();
		Assert.False(scene.Controls().running || Time.timeScale == 0f);
	}

	[Fact]
	public void BackpackHidesTheJoysticksAndShowsTheFlagPanelThenRestoresThem() {
		GameScene scene = Play.Load();
		scene.buttons.BackPackPressed();
		Assert.True(Play.Hud.joysticks.All(j => !j.activeSelf) && Play.Hud.flagCollection.gameObject.activeSelf);
		scene.buttons.BackPackPressed();
		Assert.True(Play.Hud.joysticks.All(j => j.activeSelf) && !Play.Hud.flagCollection.gameObject.activeSelf);
	}

	[Fact]
	public void PauseStopsGameTimeAndResumeRestartsIt() {
		GameScene scene = Play.Load();
		scene.buttons.PausePressed();
		float time = Time.time;
		Program.Frames(2);
		Assert.True(Time.time == time && Play.Hud.pauseGroup.activeSelf);
		scene.buttons.ResumePressed();
		Program.Frames(1);
		Assert.True(Time.time > time && !Play.Hud.pauseGroup.activeSelf);
	}

	[Theory]
	[InlineData(RuntimePlatform.WindowsEditor, 0.2f)]
	[InlineData(RuntimePlatform.Android, 0.7f)]
	public void JoysticksWalkAndAimDampedByPlatform(RuntimePlatform platform, float damping) {
		GameScene scene = Play.Load(platform);
		scene.hud.SendMessage("On_JoystickMoveStart", new MovingJoystick { joystickName = "MovementJoystick", joystickValue = new Vector2(0f, 1f) });
		scene.hud.SendMessage("On_JoystickMove", new MovingJoystick { joystickName = "AimJoystick", joystickValue = new Vector2(1f, 0f) });
		scene.hud.SendMessage("On_JoystickMoveEnd", new MovingJoystick { joystickName = "Other", joystickValue = new Vector2(9f, 9f) });
		Assert.Equal(new Vector2(0f, 1f), scene.Controls().walk);
		Assert.Equal(new Vector2(damping, 0f), scene.Controls().look);
	}

	[Fact]
	public void MouseDragWalksFromEmptyScreenAndAimsAndFiresFromTheGun() {
		GameScene scene = Play.Load();
		Program.Mouse(100, 300, true);
		Program.Mouse(104, 303, true);
		Assert.True(scene.Controls().walk == new Vector2(4f, 3f) && !scene.Controls().firing);
		Program.Mouse(104, 303, false);
		Assert.Equal(Vector2.zero, scene.Controls().walk);

		Program.Mouse(400, 100, true);
		Program.Mouse(410, 105, true);
		Assert.True(scene.Controls().look == new Vector2(10f, 5f) && scene.Controls().firing && scene.Controls().walk == Vector2.zero);
	}

	[Fact]
	public void OnAPhoneOneTouchFiresOnTheGunWhileAnotherWalks() {
		GameScene scene = Play.Load(RuntimePlatform.Android);
		Program.Touches(Program.Touch(400, 100, TouchPhase.Began), Program.Touch(100, 300, TouchPhase.Began));
		Program.Touches(Program.Touch(410, 105, TouchPhase.Moved), Program.Touch(104, 303, TouchPhase.Moved));
		Assert.True(scene.Controls().look == new Vector2(10f, 5f) && scene.Controls().firing && scene.Controls().walk == new Vector2(4f, 3f));
		// When the gun's touch ends, the walking one becomes the first of the touches.
		Program.Touches(Program.Touch(410, 105, TouchPhase.Ended), Program.Touch(104, 303, TouchPhase.Stationary));
		Assert.True(!scene.Controls().firing && scene.Controls().walk == new Vector2(4f, 3f));
		Program.Touches(Program.Touch(104, 303, TouchPhase.Ended));
		Assert.Equal(Vector2.zero, scene.Controls().walk);
		// When the walking touch ends first, the gun's one becomes the first.
		Program.Touches(Program.Touch(100, 300, TouchPhase.Began), Program.Touch(400, 100, TouchPhase.Began));
		Program.Touches(Program.Touch(100, 300, TouchPhase.Ended), Program.Touch(410, 105, TouchPhase.Moved));
		Program.Touches(Program.Touch(430, 110, TouchPhase.Moved));
		Assert.Equal(new Vector2(20f, 5f), scene.Controls().look);
		Program.Touches(Program.Touch(430, 110, TouchPhase.Ended));
		Assert.False(scene.Controls().firing);
		// Both lifted in the same frame.
		Program.Touches(Program.Touch(400, 100, TouchPhase.Began), Program.Touch(100, 300, TouchPhase.Began));
		Program.Touches(Program.Touch(410, 105, TouchPhase.Moved), Program.Touch(104, 303, TouchPhase.Moved));
		Program.Touches(Program.Touch(410, 105, TouchPhase.Ended), Program.Touch(104, 303, TouchPhase.Ended));
		Assert.True(scene.Controls().walk == Vector2.zero && !scene.Controls().firing);
	}

	[Fact]
	public void GesturesAreLoggedWithTheirPositions() {
		Play.Load();
		string log = Play.Log(() => {
			Program.Touches(Program.Touch(100, 300, TouchPhase.Began));
			Program.Touches(Program.Touch(102, 301, TouchPhase.Moved));
			Program.Touches(Program.Touch(102, 301, TouchPhase.Ended));
			Program.Touches(Program.Touch(400, 100, TouchPhase.Began));
			Program.Touches(Program.Touch(420, 90, TouchPhase.Moved));
			Program.Touches(Program.Touch(420, 90, TouchPhase.Ended));
		});
		Assert.Equal("touch start (100.0, 300.0)|touch move (102.0, 301.0)|swipe start (102.0, 301.0)|swipe move (102.0, 301.0)|swipe end (102.0, 301.0)|touch end (102.0, 301.0)|"
			+ "touch start (400.0, 100.0)|touch move (420.0, 90.0)|drag start (420.0, 90.0)|drag move (420.0, 90.0)|drag end (420.0, 90.0)|touch end (420.0, 90.0)",
			string.Join("|", log.Trim().Split('\n')));
	}

	[Fact]
	public void AnEnemyNearBlinksTheAlertEveryHalfSecondUntilNoneIsNear() {
		GameScene scene = Play.Load();
		scene.enemy.transform.position = new Vector3(0f, 0f, 20f);
		bool[] shown = Enumerable.Range(0, 5).Select(i => { Program.Frames(1); return Play.Hud.zombieAlertLabel.gameObject.activeSelf; }).ToArray();
		Assert.Equal(new[] { true, true, false, false, true }, shown);
		scene.enemy.transform.position = new Vector3(0f, 0f, 30f);
		Program.Frames(1);
		Assert.False(Play.Hud.zombieAlertLabel.gameObject.activeSelf);
	}

	[Fact]
	public void AnEnemyWhoseRendererBecomesInvisibleIsDestroyed() {
		GameScene scene = Play.Load();
		scene.enemy.GetComponentsInChildren<EnemyRenderer>()[0].gameObject.SendMessage("OnBecameInvisible");
		Program.Frames(1);
		Assert.True(scene.enemy == null);
	}

	[Fact]
	public void APickedFlagIsStoredShownAndGoneWhenItsSoundEnds() {
		GameScene scene = Play.Load();
		GameObject flag = scene.flags[3];
		flag.SendMessage("OnTriggerEnter", scene.player.GetComponent<Collider>());
		Assert.True(Controller.IsFlagCollected(Constants.CollectableType.kCollectableUSA) && Play.Hud.flagCollection.usaLabel.text == "1");
		Assert.False(flag.GetComponent<Collider>().enabled || flag.GetComponent<Renderer>().enabled);
		Program.Frames(1);
		Assert.True(flag && flag.GetComponent<AudioSource>().isPlaying);
		Program.Frames(1);
		Assert.True(flag == null);
	}

	[Fact]
	public void AHitCallsThePoliceWhoArrestsThePlayerAndAKillLeavesARagdoll() {
		GameScene scene = Play.Load();
		string log = Play.Log(() => scene.civilian.gameObject.SendMessage("ApplyDamage", new DamagePackage { Damage = 40, Normal = Vector3.forward }));
		Assert.True(scene.civilian.health == 60 && log.Contains("help called") && GameObject.FindGameObjectWithTag("HitFX"));
		Assert.True(scene.police.GetComponent<Animation>().IsPlaying("Run"));

		scene.civilian.gameObject.SendMessage("ApplyDamage", new DamagePackage { Damage = 60 });
		Program.Frames(1);
		Assert.True(scene.civilian == null && Play.Hud.killsLabel.text == "1" && GameObject.FindGameObjectWithTag("Ragdoll"));

		CharacterSystem player = scene.player.GetComponent<CharacterSystem>();
		for (int i = 0; i < 40 && player.health > 0; i++) Program.Frames(1);
		Assert.Equal(0, player.health);
		Assert.InRange(Vector3.Distance(scene.police.transform.position, scene.player.transform.position), 1.5f, 3f);
		Assert.True(scene.police.GetComponent<Animation>().IsPlaying("Idle") && scene.police.GetComponent<Rigidbody>().velocity == Vector3.zero);
	}

	[Fact]
	public void ThePlayersDeathHidesTheMenuOnceAndAsksForOneInterstitial() {
		GameScene scene = Play.Load(RuntimePlatform.Android);
		Program.Frames(3);
		string log = Play.Log(() => {
			scene.player.GetComponent<CharacterSystem>().ApplyDamage(100, Vector3.forward, "");
			Play.Hud.CheckForGameOverAd();
			Program.Frames(2);
		});
		Assert.True(scene.menuUI.All(m => !m.activeSelf));
		Assert.Single(Regex.Matches(log, "interstitial ad 'default' shown"));
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, false, "ad fetched= available|Ad Show Interstial|Heyzap stand-in: interstitial ad 'default' shown|ad fetched= available")]
	[InlineData(RuntimePlatform.WindowsEditor, false, "")]
	[InlineData(RuntimePlatform.Android, true, "")]
	public void TheFirstFetchedAdShowsAtLaunchOnAPhoneUnlessPro(RuntimePlatform platform, bool pro, string expected) {
		string log = Play.Log(() => {
			Play.Load(platform, pro: pro);
			Program.Frames(4);
		});
		Controller.isProVersion = false;
		Assert.Equal(expected, string.Join("|", log.Trim().Split('\n').Where(l => !l.StartsWith("Warning"))));
	}

	[Fact]
	public void RespawnRunsTimeKeepsTheHighScoreAndReloadsTheScene() {
		GameScene scene = Play.Load();
		scene.flags[0].SendMessage("OnTriggerEnter", scene.player.GetComponent<Collider>());
		Play.Hud.UpdateKills();
		Play.Hud.UpdateKills();
		scene.buttons.PausePressed();
		scene.buttons.RespawnPressed();
		Program.Frames(2);

		Assert.NotSame(scene, GameScene.current);
		Assert.True(Time.timeScale == 1f && Play.Hud.killsLabel.text == "0" && Play.Hud.highScoreLabel.text == "2");
		Assert.True(Controller.GetGamePlayCount() == 2 && GameScene.current.flags[0] == null && GameScene.current.flags[1]);
	}

	[Fact]
	public void TheChangeColliderBoxIsResizedOneSecondAfterStart() {
		GameScene scene = Play.Load();
		Program.Frames(3);
		Assert.Equal(new Vector3(100f, 100f, 7f), scene.changedBox.size);
		Program.Frames(1);
		Assert.Equal(new Vector3(130f, 130f, 7f), scene.changedBox.size);
	}

	[Fact]
	public void ListedItemsAreEquippedAtStartAndAClickEquipsARandomOne() {
		string log = Play.Log(() => Play.Load());
		GameScene scene = GameScene.current;
		InvGameItem sword = scene.equipment.GetItem(InvBaseItem.Slot.Weapon), helmet = scene.equipment.GetItem(InvBaseItem.Slot.Head);
		Assert.True(sword.baseItem == scene.items[0] && helmet.baseItem == scene.items[2]);
		Assert.InRange(sword.itemLevel, 1, 5);
		Assert.Contains("Warning: Can't resolve the item ID of 7", log);
		Assert.Equal("SwordModel", scene.hand.gameObject.GetComponentsInChildren<Transform>()[1].gameObject.name.Replace("(Clone)", ""));

		scene.randomItem.gameObject.SendMessage("OnClick");
		Assert.True(scene.equipment.GetItem(InvBaseItem.Slot.Weapon) != sword || scene.equipment.GetItem(InvBaseItem.Slot.Head) != helmet);
	}

	[Fact]
	public void ClicksMoveItemsBetweenSlotsThroughTheCursor() {
		GameScene scene = Play.Load();
		InvGameItem sword = scene.equipment.GetItem(InvBaseItem.Slot.Weapon), axe = scene.bag.GetItem(0);
		scene.weaponSlot.gameObject.SendMessage("OnClick");
		Program.Frames(1);
		Assert.True(scene.equipment.GetItem(InvBaseItem.Slot.Weapon) == null && scene.hand.gameObject.GetComponentsInChildren<Transform>().Length == 1);
		scene.bagSlot.gameObject.SendMessage("OnClick");
		scene.weaponSlot.gameObject.SendMessage("OnClick");
		Program.Frames(1);
		Assert.True(scene.bag.GetItem(0) == sword && scene.equipment.GetItem(InvBaseItem.Slot.Weapon) == axe);
		Assert.Equal("AxeModel(Clone)", scene.hand.gameObject.GetComponentsInChildren<Transform>()[1].gameObject.name);
	}

	[Fact]
	public void StoredValuesLastFromOneLaunchToTheNext() {
		string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Launch(config);
		string next = Launch(config);
		Assert.Contains("plays 3, flags left in the scene: SwedenFlag NorwayFlag USAFlag BritanFlag", next);
		Assert.Contains("kills 0, high score 1,", next);
	}

	static string Launch(string config) {
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(GameScene).Assembly.Location + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
		start.EnvironmentVariables["XDG_CONFIG_HOME"] = config;
		using (Process launch = Process.Start(start)) {
			return launch.StandardOutput.ReadToEnd();
		}
	}
}
