/*
 * Builds the game scene from code. The constructor makes the player with its camera and gun, and
 * the HUD whose labels, joysticks and flag panel it hands to a GameController. It also makes five
 * flags, a zombie, a civilian and a police officer, the touch handler and the inventory objects,
 * and keeps references in public fields for the host to drive and read. Box makes a root object
 * with a box collider and Child places an object under a parent; Label, Flag and Item build on
 * them.
 */
using UnityEngine;

/// <summary>
/// What the scene file "Game" would hold, built from the game's classes. Register makes
/// Application.LoadLevel("Game") build it again; current is the scene built last.
/// </summary>
public class GameScene {
	public const int EnemyLayer = 8;
	public const int GunLayer = 9;
	public static GameScene current;

	public GameObject player, gun, hud, enemy, prefabs;
	public GameObject[] flags, menuUI;
	public ButtonHandler buttons;
	public KTPeople civilian, police;
	public BoxCollider changedBox;
	public InvBaseItem[] items;
	public InvEquipment equipment;
	public InvAttachmentPoint hand;
	public EquipRandomItem randomItem;
	public UIEquipmentSlot weaponSlot;
	public UIStorageSlot bagSlot;
	public UIItemStorage bag;

	public static void Register() {
		Engine.scenes["Game"] = () => current = new GameScene();
	}

	GameScene() {
		player = Box("Player", new Vector3(0f, 0f, 0f), new Vector3(1f, 2f, 1f));
		player.tag = "Player";
		player.AddComponent<FPSInputController>();
		player.AddComponent<CharacterSystem>();
		// The checkers take bit masks, not layer numbers: 1 << GunLayer = 1 << 9 = 512 selects
		// only the gun's layer, and 1 << EnemyLayer = 256 only the zombie's.
		player.AddComponent<MobileInput>().gunLayer = 1 << GunLayer;
		player.AddComponent<EnemyChecker>().enemyLayer = 1 << EnemyLayer;

		// The camera looks along +z; the gun fills the screen from (300, 0) to (500, 200).
		GameObject cam = Child("Main Camera", player, new Vector3(0f, 1f, 0f));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// Position is set while the gun is still a root object: x 400, and y 101, which is the
		// camera's height of 1 plus 100. That puts the centre of its 200 by 200 face at (400, 100)
		// relative to the camera, 2 units ahead.
		gun = Box("Gun", new Vector3(400f, 101f, 2f), new Vector3(200f, 200f, 1f));
		gun.transform.parent = player.transform;
		gun.tag = "Gun";
		gun.layer = GunLayer;

		hud = new GameObject("HUD");
		GameController game = hud.AddComponent<GameController>();
		game.killsLabel = Label("Kills", hud);
		game.highScoreLabel = Label("HighScore", hud);
		game.zombieAlertLabel = Label("ZombieAlert", hud);
		game.heartsLabel = Label("Hearts", hud);
		game.waterLabel = Label("Water", hud);
		game.foodLabel = Label("Food", hud);
		game.ammoLabel = Label("Ammo", hud);
		game.pauseGroup = Child("PauseGroup", hud, Vector3.zero);
		// The host reports menuUI[0], the fire button, as the state of the whole menu, so this
		// order matters.
		menuUI = new[] { Child("FireButton", hud, Vector3.zero), Child("PauseButton", hud, Vector3.zero), Child("BackPackButton", hud, Vector3.zero) };
		game.menuUIObjects = menuUI;
		game.joysticks = new[] { Child("MovementJoystick", hud, Vector3.zero), Child("AimJoystick", hud, Vector3.zero) };

		// The index sets each flag's x as 10 * index - 20, so the five stand at x -20, -10, 0, 10
		// and 20 along z 30. The array order, not the enum order, decides which GameController
		// field below gets which flag.
		flags = new[] {
			Flag("JapanFlag", Constants.CollectableType.kCollectableJapan, 0),
			Flag("SwedenFlag", Constants.CollectableType.kCollectableSweden, 1),
			Flag("NorwayFlag", Constants.CollectableType.kCollectableNorway, 2),
			Flag("USAFlag", Constants.CollectableType.kCollectableUSA, 3),
			Flag("BritanFlag", Constants.CollectableType.kCollectableBritan, 4)
		};
		game.japanFlag = flags[0];
		game.swedenFlag = flags[1];
		game.norwayFlag = flags[2];
		game.usaFlag = flags[3];
		game.britanFlag = flags[4];

		FlagCollection panel = Child("FlagPanel", hud, Vector3.zero).AddComponent<FlagCollection>();
		panel.japanLabel = Label("Japan", panel.gameObject);
		panel.swedenLabel = Label("Sweden", panel.gameObject);
		panel.norwayLabel = Label("Norway", panel.gameObject);
		panel.usaLabel = Label("USA", panel.gameObject);
		panel.britanLabel = Label("Britan", panel.gameObject);
		game.flagCollection = panel;

		buttons = new GameObject("Buttons").AddComponent<ButtonHandler>();

		// The zombie starts 60 units ahead of the player along z. Its mesh child carries the
		// EnemyRenderer and points back to the zombie through parentObj.
		enemy = Box("Zombie", new Vector3(0f, 0f, 60f), Vector3.one);
		enemy.tag = "Enemy";
		enemy.layer = EnemyLayer;
		Child("ZombieMesh", enemy, Vector3.zero).AddComponent<EnemyRenderer>().parentObj = enemy;

		// Prefabs stay under an inactive object, out of the running scene, as assets are.
		prefabs = new GameObject("Prefabs");
		// The engine's frame loop only reaches objects active in the hierarchy, so nothing under
		// this holder gets Start or Update. Item needs this field already set, because it makes
		// each attachment prefab a child of it.
		prefabs.SetActive(false);
		GameObject hitFX = Child("HitFX", prefabs, Vector3.zero), ragdoll = Child("Ragdoll", prefabs, Vector3.zero);
		hitFX.tag = "HitFX";
		ragdoll.tag = "Ragdoll";
		police = Box("Police", new Vector3(0f, 0f, 20f), new Vector3(1f, 2f, 1f)).AddComponent<KTPeople>();
		police.type = Constants.PeopleType.kPeoplePolice;
		// The Rigidbody lets the engine move the police by its velocity each frame while time
		// runs.
		police.gameObject.AddComponent<Rigidbody>();
		police.gameObject.AddComponent<Animation>();
		civilian = Box("Civilian", new Vector3(5f, 0f, 10f), new Vector3(1f, 2f, 1f)).AddComponent<KTPeople>();
		// Only the civilian is given a police officer to call, while both people share one
		// hit-effect object and one ragdoll object.
		civilian.policeToCall = police;
		foreach (KTPeople people in new[] { civilian, police }) {
			people.HitFX = hitFX;
			people.ragdoll = ragdoll;
		}

		// The box sits at y -500 with size 100 by 100 by 7. changedBox keeps its collider so the
		// host can read its size after ChangeCollider has run.
		GameObject trigger = Box("ChangeColliderBox", new Vector3(0f, -500f, 0f), new Vector3(100f, 100f, 7f));
		changedBox = trigger.GetComponent<BoxCollider>();
		trigger.AddComponent<ChangeCollider>();

		GameObject touch = new GameObject("EasyTouch");
		touch.AddComponent<EasyTouch>();
		touch.AddComponent<EasyController>();

		// Item IDs are positions in the database's list: 0 sword, 1 axe, 2 helmet.
		items = new[] { Item("SwordModel", InvBaseItem.Slot.Weapon, 1, 5), Item("AxeModel", InvBaseItem.Slot.Weapon, 2, 8), Item("HelmetModel", InvBaseItem.Slot.Head, 1, 3) };
		new GameObject("ItemDatabase").AddComponent<InvDatabase>().items.AddRange(items);
		equipment = player.AddComponent<InvEquipment>();
		// InvDatabase.FindByID answers by position, so 0 is the sword and 2 the helmet, while 7 is
		// past the three items and gives null.
		player.AddComponent<EquipItems>().itemIDs = new[] { 0, 2, 7 };
		// Must be a child of the player: InvEquipment.Replace only finds attachment points among
		// the children of its own object.
		hand = Child("Hand", player, new Vector3(0.5f, 1f, 0.5f)).AddComponent<InvAttachmentPoint>();
		hand.slot = InvBaseItem.Slot.Weapon;
		randomItem = new GameObject("RandomItemButton").AddComponent<EquipRandomItem>();
		randomItem.equipment = equipment;
		weaponSlot = Child("WeaponSlot", hud, Vector3.zero).AddComponent<UIEquipmentSlot>();
		weaponSlot.equipment = equipment;
		weaponSlot.slot = InvBaseItem.Slot.Weapon;
		bag = Child("Bag", hud, Vector3.zero).AddComponent<UIItemStorage>();
		bag.maxItemCount = 4;
		// Slot 0 is within maxItemCount 4, so the axe is stored. It starts at quality Ruined and
		// level 1, and the constructor does not keep the id argument.
		bag.Replace(0, new InvGameItem(1, items[1]));
		bagSlot = Child("BagSlot0", bag.gameObject, Vector3.zero).AddComponent<UIStorageSlot>();
		bagSlot.storage = bag;
	}

	GameObject Flag(string name, Constants.CollectableType type, int index) {
		// Makes a flag with a collider, Collectable, renderer and a 0.5 s sound, which is two of
		// the host's 0.25 s frames.
		GameObject flag = Box(name, new Vector3(10f * index - 20f, 0f, 30f), Vector3.one);
		flag.AddComponent<Collectable>().type = type;
		flag.AddComponent<Renderer>();
		flag.AddComponent<AudioSource>().clip = new AudioClip { name = "FlagSound", length = 0.5f };
		return flag;
	}

	InvBaseItem Item(string prefab, InvBaseItem.Slot slot, int minLevel, int maxLevel) {
		// The attachment becomes a child of the inactive prefabs object, so it stays out of the
		// frame loop.
		return new InvBaseItem { slot = slot, attachment = Child(prefab, prefabs, Vector3.zero), minItemLevel = minLevel, maxItemLevel = maxLevel };
	}

	static GameObject Box(string name, Vector3 position, Vector3 size) {
		// Builds a root object at a world position, with a box collider of the given size for
		// raycasts and triggers.
		GameObject obj = new GameObject(name);
		obj.transform.position = position;
		obj.AddComponent<BoxCollider>().size = size;
		return obj;
	}

	static GameObject Child(string name, GameObject parent, Vector3 localPosition) {
		GameObject obj = new GameObject(name);
		// The parent is set first so that localPosition is taken relative to it.
		obj.transform.parent = parent.transform;
		obj.transform.localPosition = localPosition;
		return obj;
	}

	static UILabel Label(string name, GameObject parent) {
		return Child(name, parent, Vector3.zero).AddComponent<UILabel>();
	}
}
