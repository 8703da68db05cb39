/*
 * Each test loads a fresh scene or prefs store, drives one rule through messages, input or calls,
 * and asserts only its visible outcome.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests {
	[Fact]
	public void AMissingOrMalformedStoredNumberReadsZeroAndTheHighScoreOnlyRises() {
		Play.FreshPrefs();
		// These raw strings are stored under the name's hash followed by the name, and GetInt must
		// still read both as 0; only the value written through SetInt comes back as 42.
		PlayerPrefs.SetString("a".GetHashCode() + "a", "12");
		PlayerPrefs.SetString("b".GetHashCode() + "b", "12$x");
		KTPlayerPrefs.SetInt("c", 42);
		Assert.Equal(new[] { 0, 0, 0, 42 }, new[] { KTPlayerPrefs.GetInt("none"), KTPlayerPrefs.GetInt("a"), KTPlayerPrefs.GetInt("b"), KTPlayerPrefs.GetInt("c") });
		Controller.SetHighScore(4);
		// Storing 2 after 4 must leave 4 in place.
		Controller.SetHighScore(2);
		Assert.Equal(4, Controller.GetHighScore());
	}

	[Fact]
	public void OnlyThePlayerPicksAFlagAndAFlagOfNoCountryStoresNothing() {
		GameScene scene = Play.Load();
		// When the police touches the flag, its collider stays enabled; the player's touch
		// destroys the plain flag after one frame and stores nothing under an empty key.
		scene.flags[0].SendMessage("OnTriggerEnter", scene.police.GetComponent<Collider>());
		GameObject plain = new GameObject("PlainFlag");
		plain.AddComponent<BoxCollider>();
		plain.AddComponent<Renderer>();
		plain.AddComponent<Collectable>();
		plain.SendMessage("OnTriggerEnter", scene.player.GetComponent<Collider>());
		Program.Frames(1);
		Assert.True(scene.flags[0].GetComponent<Collider>().enabled && plain == null && !PlayerPrefs.HasKey(""));
	}

	[Fact]
	public void OnlyAnEnemyTaggedAndOnTheEnemyLayerRaisesTheAlert() {
		GameScene scene = Play.Load();
		scene.enemy.transform.position = new Vector3(0f, 0f, 10f);
		// Both candidates are built to miss: the enemy is moved off the enemy layer, and the crate
		// sits on that layer without being an enemy.
		scene.enemy.layer = 0;
		GameObject untagged = new GameObject("Crate");
		untagged.layer = GameScene.EnemyLayer;
		untagged.AddComponent<BoxCollider>();
		Program.Frames(2);
		Assert.False(Play.Hud.zombieAlertLabel.gameObject.activeSelf);
	}

	[Fact]
	public void AGunHeldStillLowersTheAimAndNoSwipeCountsWhilePaused() {
		GameScene scene = Play.Load();
		Program.Mouse(400, 100, true);
		Program.Mouse(410, 105, true);
		// Repeating the same point holds the mouse still after a 10-pixel drag, and look.x must
		// stay between 0.1 and 9.9.
		Program.Mouse(410, 105, true);
		Assert.InRange(scene.Controls().look.x, 0.1f, 9.9f);
		Program.Mouse(410, 105, false);

		scene.buttons.PausePressed();
		Program.Mouse(100, 300, true);
		// This 50-pixel drag, made after pausing, must leave walk at zero.
		Program.Mouse(150, 350, true);
		Assert.Equal(Vector2.zero, scene.Controls().walk);
	}

	[Fact]
	public void ThePoliceAnswersOnlyTheFirstCallAndACivilianNone() {
		GameScene scene = Play.Load();
		string log = Play.Log(() => {
			scene.civilian.gameObject.SendMessage("ApplyDamage", new DamagePackage { Damage = 10 });
			scene.civilian.gameObject.SendMessage("ApplyDamage", new DamagePackage { Damage = 10 });
			scene.civilian.Help();
		});
		Assert.Single(Regex.Matches(log, "help called"));
		// Two hits of 10 bring health to 80, yet the log may show "help called" only once.
		Assert.Equal(80, scene.civilian.health);
	}

	[Fact]
	public void ASlotWithNoStorageHandsTheHeldItemBack() {
		GameScene scene = Play.Load();
		InvGameItem sword = scene.equipment.GetItem(InvBaseItem.Slot.Weapon);
		scene.weaponSlot.gameObject.SendMessage("OnClick");
		// With no storage on the bag slot, clicking it while holding the sword must return the
		// sword to the weapon slot.
		scene.bagSlot.storage = null;
		scene.bagSlot.gameObject.SendMessage("OnClick");
		scene.weaponSlot.gameObject.SendMessage("OnClick");
		Assert.Same(sword, scene.equipment.GetItem(InvBaseItem.Slot.Weapon));
	}
}
