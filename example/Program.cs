/*
 * Drives the game scene with no player at the controls. Main picks the platform from its first
 * argument, registers and loads the scene, then runs numbered steps; each step feeds input by
 * setting Input fields or sending messages, then advances frames of 0.25 s. The steps run in a
 * fixed order that is not their numeric order, and later steps depend on state left by earlier
 * ones, such as the player's position after the joysticks or the prefs written during play. The
 * scene property reads GameScene.current on every use, so after a reload it gives the newly built
 * scene. Show, Equipped and Item turn the game's state into the printed lines.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: builds the scene, then plays it with the frames, touches, mouse, buttons and messages
/// that Unity, its physics, renderer and UI would give, printing what the game shows after each step.
/// Give "Android" to play as on a phone.
/// </summary>
public static class Program {
	static GameScene scene { get { return GameScene.current; } }

	public static void Main(string[] args) {
		// Enum.Parse needs an exact RuntimePlatform name such as Android and throws on any other.
		// With no argument the platform stays WindowsEditor.
		if (args.Length > 0) Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0]);
		// Must come before Engine.Load, which looks the scene builder up by name in Engine.scenes.
		GameScene.Register();
		Console.WriteLine("Platform " + Application.platform + ", prefs in " + PlayerPrefs.path);

		Step("1. Scene start");
		Engine.Load("Game");
		// Load builds the objects at once, but their Start only runs on the next frame.
		Frames(1);
		Console.Write("  after the first frame:");
		Show();
		// Where(f => f) keeps only flags that still convert to true, so collected flags drop out
		// of the list.
		Console.WriteLine("  plays {0}, flags left in the scene: {1}", Controller.GetGamePlayCount(), string.Join(" ", scene.flags.Where(f => f).Select(f => f.name)));
		Console.WriteLine("  equipped: " + Equipped());

		Step("13. Ads");
		// Heyzap callbacks made in one frame reach the listener only in a later frame's Update, so
		// two frames give a fetch time to be answered.
		Frames(2);
		Console.WriteLine("  starting ad still to come: " + Controller.canPlayStartingAd);

		Step("2. On-screen buttons");
		ButtonHandler b = scene.buttons;
		b.BulletPressed(); b.ReloadPressed(); b.HandPressed(); b.JumpPressed(); b.RunPressed(); b.GunChangePressed();
		// No frame runs before Show, so jumping, which FPSInputController.Update clears every
		// frame, can still read on.
		Console.Write("  fire, zoom, hand, jump, run, gun pressed:"); Show();
		// FPSInputController's RunPressed and HandPressed flip their flag, while fire and zoom
		// have separate release calls.
		b.BulletReleased(); b.ReloadReleased(); b.HandPressed(); b.RunPressed();
		Console.Write("  fire and zoom released, hand and run again:"); Show();
		b.PausePressed(); b.BulletPressed(); b.BackPackPressed();
		Console.Write("  paused, fire and backpack pressed:"); Show();
		// Resuming here lets the backpack step start from an unpaused game.
		b.ResumePressed();

		Step("3. Backpack");
		b.BackPackPressed(); b.BulletPressed(); b.PausePressed();
		Console.Write("  backpack, then fire and pause pressed:"); Show();
		b.BackPackPressed();
		Console.Write("  backpack again:"); Show();

		Step("4. Pause and resume");
		b.PausePressed();
		Frames(1);
		// With time scale 0 a frame has zero deltaTime and skips FixedUpdate and rigidbodies,
		// while Update still runs.
		Console.Write("  paused (time scale " + Time.timeScale + "):"); Show();
		b.ResumePressed();
		Console.Write("  resumed (time scale " + Time.timeScale + "):"); Show();

		Step("5. Joysticks");
		Joystick("On_JoystickMoveStart", "MovementJoystick", 0f, 1f);
		Joystick("On_JoystickMove", "AimJoystick", 1f, 0f);
		// Neither on-screen joystick has this name.
		Joystick("On_JoystickMove", "OtherJoystick", 9f, 9f);
		Console.Write("  movement (0, 1), aim (1, 0), another joystick (9, 9):"); Show();
		Frames(2);
		// Each frame moves the player by walk times deltaTime. If the handler passes (0, 1) to
		// Move unchanged, two 0.25 s frames move it 0.5 along z.
		Console.WriteLine("  after half a second the player is at {0}, turned to {1}", scene.player.transform.position, scene.player.transform.eulerAngles);
		Joystick("On_JoystickMoveEnd", "MovementJoystick", 0f, 0f);
		Joystick("On_JoystickMoveEnd", "AimJoystick", 0f, 0f);

		Step("6. Swipe input");
		if (Application.platform == RuntimePlatform.Android) {
			// (400, 100) falls on the gun's face and (100, 300) outside it. EasyTouch reads only
			// the first touch, so the second finger reaches only code that walks all of
			// Input.touches.
			Touches(Touch(400, 100, TouchPhase.Began), Touch(100, 300, TouchPhase.Began));
			Touches(Touch(410, 105, TouchPhase.Moved), Touch(104, 303, TouchPhase.Moved));
			Console.Write("  one finger swipes on the gun, another on empty screen:"); Show();
			Touches(Touch(410, 105, TouchPhase.Ended), Touch(104, 303, TouchPhase.Stationary));
			Console.Write("  the gun's touch lifted:"); Show();
			Touches(Touch(104, 303, TouchPhase.Ended));
			// Input.touches keeps its last value across frames, so an empty set stops the ended
			// touches from being read again.
			Touches();
		}
		else {
			// Input.Advance compares mouseHeld with the previous frame, so the first held frame
			// reports a button down, the second a hold, and the release frame a button up.
			Mouse(100, 300, true); Mouse(104, 303, true);
			Console.Write("  mouse drag from empty screen:"); Show();
			Mouse(104, 303, false);
			Mouse(400, 100, true); Mouse(410, 105, true);
			Console.Write("  mouse drag started on the gun:"); Show();
			Mouse(410, 105, false);
		}

		Step("7. Gestures");
		// EasyTouch raycasts when a touch begins. The touch on empty screen then moves as a swipe
		// and the one on the gun as a drag, and each Ended raises the matching end event and
		// TouchUp.
		Touches(Touch(100, 300, TouchPhase.Began));
		Touches(Touch(102, 301, TouchPhase.Moved));
		Touches(Touch(102, 301, TouchPhase.Ended));
		Touches(Touch(400, 100, TouchPhase.Began));
		Touches(Touch(420, 90, TouchPhase.Moved));
		Touches(Touch(420, 90, TouchPhase.Ended));
		Touches();

		Step("8. Zombie alert");
		// The zombie is placed relative to the player's current position, since the player moved
		// during the joystick step.
		scene.enemy.transform.position = scene.player.transform.position + new Vector3(0f, 0f, 20f);
		for (int i = 0; i < 5; i++) {
			Frames(1);
			Console.WriteLine("  zombie 20 units away, {0:F2} s: alert {1}", Time.time, On(GameController.SharedController().zombieAlertLabel.gameObject));
		}
		scene.enemy.transform.position = scene.player.transform.position + new Vector3(0f, 0f, 40f);
		Frames(1);
		Console.WriteLine("  zombie 40 units away: alert " + On(GameController.SharedController().zombieAlertLabel.gameObject));

		Step("9. Enemy out of sight");
		// The message goes to the mesh child, which holds the EnemyRenderer. The following frame
		// lets timed destroys run, since the engine applies them at the end of a frame.
		scene.enemy.GetComponentsInChildren<EnemyRenderer>()[0].gameObject.SendMessage("OnBecameInvisible");
		Frames(1);
		Console.WriteLine("  enemy in the scene: " + (bool)scene.enemy);

		Step("10. Flag pickup");
		GameObject flag = scene.flags.FirstOrDefault(f => f);
		if (flag) {
			// The player's box collider is passed as the collider entering the flag's trigger.
			flag.SendMessage("OnTriggerEnter", scene.player.GetComponent<Collider>());
			Console.Write("  {0} touched: collider {1}, renderer {2}, sound {3}, panel", flag.name, flag.GetComponent<Collider>().enabled, flag.GetComponent<Renderer>().enabled, flag.GetComponent<AudioSource>().isPlaying);
			Show();
			// Two 0.25 s frames cover the flag's 0.5 s sound.
			Frames(2);
			Console.WriteLine("  when the sound ends, {0} in the scene: {1}", flag.name, (bool)flag);
		}
		else {
			Console.WriteLine("  every flag was collected in an earlier launch");
		}

		Step("11. People");
		KTPeople civilian = scene.civilian, police = scene.police;
		// The two shots deal 40 and then 60, 100 in all.
		civilian.gameObject.SendMessage("ApplyDamage", new DamagePackage { Damage = 40, Position = civilian.transform.position, Normal = Vector3.forward });
		Console.WriteLine("  civilian shot: health {0}, hit FX shown: {1}", civilian.health, Shown("HitFX"));
		// Four frames give one second for the police to close in; the engine moves its Rigidbody
		// by its velocity each frame.
		Frames(4);
		Console.WriteLine("  police runs: {0:F1} units from the player", Vector3.Distance(police.transform.position, scene.player.transform.position));
		civilian.gameObject.SendMessage("ApplyDamage", new DamagePackage { Damage = 60, Position = civilian.transform.position, Normal = Vector3.forward });
		Frames(1);
		Console.Write("  civilian shot again: in the scene {0}, ragdoll {1}:", (bool)civilian, Shown("Ragdoll"));
		Show();

		Step("12. Arrest and game over");
		// Runs at most 80 frames, or 20 s, and stops once CharacterSystem.health reaches 0, the
		// value it clamps to when it hides the game UI.
		for (int i = 0; i < 80 && scene.player.GetComponent<CharacterSystem>().health > 0; i++) Frames(1);
		Frames(1);
		Console.Write("  police at {0:F1} units:", Vector3.Distance(police.transform.position, scene.player.transform.position));
		Show();
		// Twelve frames are the 3 s the next line reports on.
		Frames(12);
		Console.WriteLine("  hit FX left after 3 s: " + Shown("HitFX"));

		Step("15. Collider resize");
		// Compare with the 100 by 100 by 7 the scene gave the box.
		Console.WriteLine("  ChangeCollider box: " + scene.changedBox.size);

		Step("16. Equipment");
		Console.WriteLine("  equipped: " + Equipped());
		scene.randomItem.gameObject.SendMessage("OnClick");
		Frames(1);
		Console.WriteLine("  random item clicked: " + Equipped());

		Step("17. Item slots");
		Console.WriteLine("  bag slot 0: " + Item(scene.bag.GetItem(0)));
		// UIItemSlot.OnClick hands the slot the item held on the cursor and keeps what Replace
		// returns, through one static field shared by all slots. These clicks therefore pass items
		// between the weapon slot, the cursor and bag slot 0.
		scene.weaponSlot.gameObject.SendMessage("OnClick");
		Frames(1);
		Console.WriteLine("  weapon slot clicked: " + Equipped() + "; bag slot 0: " + Item(scene.bag.GetItem(0)));
		scene.bagSlot.gameObject.SendMessage("OnClick");
		Frames(1);
		Console.WriteLine("  bag slot clicked: " + Equipped() + "; bag slot 0: " + Item(scene.bag.GetItem(0)));
		scene.weaponSlot.gameObject.SendMessage("OnClick");
		Frames(1);
		Console.WriteLine("  weapon slot clicked: " + Equipped() + "; bag slot 0: " + Item(scene.bag.GetItem(0)));

		Step("14. Respawn");
		b.PausePressed();
		// If respawn reloads the level, the new scene is built at the end of the next frame, and
		// scene then points at it.
		b.RespawnPressed();
		Frames(2);
		Console.Write("  paused, then respawned (time scale {0}):", Time.timeScale);
		Show();
		Console.WriteLine("  plays {0}, flags left in the scene: {1}", Controller.GetGamePlayCount(), string.Join(" ", scene.flags.Where(f => f).Select(f => f.name)));

		Step("18. Stored values");
		Controller.SetHighScore(0);
		// Setting path drops the cached values, so the reads below come from the file and show
		// only what was saved.
		PlayerPrefs.path = PlayerPrefs.path;
		Console.WriteLine("  read again from the prefs file: high score {0}, plays {1}, Japan flag {2}, Britan flag {3}", Controller.GetHighScore(), Controller.GetGamePlayCount(),
			Controller.IsFlagCollected(Constants.CollectableType.kCollectableJapan), Controller.IsFlagCollected(Constants.CollectableType.kCollectableBritan));
	}

	static void Step(string title) {
		Console.WriteLine("== " + title);
	}

	public static void Frames(int count) {
		// Every frame is 0.25 s, so four frames are one second of game time at time scale 1.
		for (int i = 0; i < count; i++) Engine.Frame(0.25f);
	}

	static void Show() {
		GameController g = GameController.SharedController();
		FlagCollection p = g.flagCollection;
		FPSInputController input = scene.player.GetComponent<FPSInputController>();
		Console.WriteLine();
		Console.WriteLine("  HUD: kills {0}, high score {1}, alert {2}, pause {3}, joysticks {4}, menu UI {5}, flag panel {6} (Japan {7} Sweden {8} Norway {9} USA {10} Britan {11})",
			g.killsLabel.text, g.highScoreLabel.text, On(g.zombieAlertLabel.gameObject), On(g.pauseGroup), On(g.joysticks[0]), On(scene.menuUI[0]),
			On(p.gameObject), p.japanLabel.text, p.swedenLabel.text, p.norwayLabel.text, p.usaLabel.text, p.britanLabel.text);
		Console.WriteLine("  player: walk {0}, look {1}, fire {2}, zoom {3}, run {4}, jump {5}, hand {6}, gun {7}, health {8}",
			input.walk, input.look, On(input.firing), On(input.zooming), On(input.running), On(input.jumping), On(input.bareHand), input.gun,
			scene.player.GetComponent<CharacterSystem>().health);
	}

	static string On(GameObject obj) {
		// activeSelf reads the object's own flag, so a child reads on even while a parent is off.
		return On(obj.activeSelf);
	}

	static string On(bool on) {
		return on ? "on" : "off";
	}

	static void Joystick(string message, string name, float x, float y) {
		// GameController sits on the HUD object, and joystickName tells it which stick moved.
		scene.hud.SendMessage(message, new MovingJoystick { joystickName = name, joystickValue = new Vector2(x, y) });
	}

	public static Touch Touch(float x, float y, TouchPhase phase) {
		return new Touch { position = new Vector2(x, y), phase = phase };
	}

	public static void Touches(params Touch[] touches) {
		// The array stays in Input.touches until the next call replaces it.
		Input.touches = touches;
		Frames(1);
	}

	public static void Mouse(float x, float y, bool held) {
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.mouseHeld = held;
		Frames(1);
	}

	static bool Shown(string tag) {
		return GameObject.FindGameObjectWithTag(tag) != null;
	}

	static string Equipped() {
		// Skip(1) drops the hand's own Transform, which the lookup returns first, leaving the
		// names of the objects attached under it.
		string[] attached = scene.hand.gameObject.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.gameObject.name).ToArray();
		return "weapon " + Item(scene.equipment.GetItem(InvBaseItem.Slot.Weapon)) + ", head " + Item(scene.equipment.GetItem(InvBaseItem.Slot.Head))
			+ ", at the hand: " + (attached.Length > 0 ? string.Join(" ", attached) : "nothing");
	}

	static string Item(InvGameItem item) {
		if (item == null) return "none";
		// Names the item by its attachment prefab, since the scene names each prefab after its
		// item.
		return string.Format("{0} ({1}, level {2})", item.baseItem.attachment.name, item.quality, item.itemLevel);
	}
}
