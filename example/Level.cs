/*
 * Builds the whole level in code for a host outside the editor: each object is made through Make
 * or Trigger at an x position, named and tagged as the scripts look for it, then given components
 * and wired to the fields the scripts read. Two template objects are made before Host.NewScene, so
 * they stay out of scene searches. Once everything is built, Awake and then Start go to each
 * active listed object. The public methods replay what a player does (walking into triggers,
 * colliding, pressing buttons, passing frames and physics steps) as the engine's messages.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of loading the level: builds its objects in code, named, tagged and wired as
/// the scene holds them, sends Awake then Start, and passes on what the player does as the
/// engine's messages.
/// </summary>
public class Level {
	/// <summary>
	/// Every object made through Make, in order of making; templates and their copies are not in
	/// it, and a destroyed object stays in it, so a lookup can return an object that tests false.
	/// </summary>
	public List<GameObject> objects = new List<GameObject>();
	public GameObject player;

	/// <summary>
	/// Returns the first object with that name, or null if none; for the two objects named Key this
	/// is the one at x=16, so the one at x=590 needs FindLast.
	/// </summary>
	public GameObject this[string name] {
		get { return objects.Find(o => o.name == name); }
	}

	public Level (){
		// Prefabs are assets, not scene objects, so they are made before the scene starts.
		GameObject healthPickup = new GameObject("HealthPickup");
		// Tag and collider are copied to each instance made from this template, which is what
		// searches by the Health tag and OverlapSphere then find.
		healthPickup.tag = "Health";
		healthPickup.AddComponent<BoxCollider>();
		healthPickup.AddComponent<HealthGeneratorObject>();
		GameObject explosion = new GameObject("Explosion");
		explosion.tag = "Explosion";
		// Clears the engine's object list and pending calls, so the two templates above and any
		// earlier level's objects drop out of tag searches and physics queries; PlayerPrefs, and
		// with it a saved checkpoint, are kept.
		Host.NewScene();

		player = Trigger("Player", "Player", 5);
		FPSPlayer fpsPlayer = player.AddComponent<FPSPlayer>();
		fpsPlayer.pickWeaponButton = Make("PickWeaponButton", false);
		player.AddComponent<PlayerWeapons>();
		player.AddComponent<LavaDetection>();
		player.AddComponent<PlayerInstantDeath>();

		GameObject game = Make("GameManager");
		GameController gameController = game.AddComponent<GameController>();
		gameController._fpsPlayer = fpsPlayer;
		gameController.keyCountText = Make("KeyCount").AddComponent<Text>();
		UIController ui = game.AddComponent<UIController>();
		ui.powerOn = Make("PowerOnButton", false);
		ui.LiftFuseText = Make("LiftFuseText", false);
		ui.placeFuse = Make("PlaceFuseButton", false);
		ui.PowerOutText = Make("PowerOutText", false);
		ui.FuseDamagedText = Make("FuseDamagedText", false);
		ui.FindExplosiveText = Make("FindExplosiveText", false);
		ui.placeBomb = Make("PlaceBombButton", false);
		ui.openLiftDoorBTN = Make("OpenLiftDoorButton", false);
		ui.playerControls = Make("PlayerControls");
		ui.watchVideoDialog = Make("WatchVideoDialog", false);
		ui.gameCompletePanel = Make("GameCompletePanel", false);
		Story story = game.AddComponent<Story>();
		// Four story images, all hidden at first; the tests expect image 1 after the power-on
		// scene and image 3 when the game is complete.
		story.storyImages = new GameObject[4];
		for (int i = 0; i < 4; i++)
			story.storyImages[i] = Make("StoryImage" + i, false);
		game.AddComponent<AudioSource>();
		PickUpWeapons pickUpWeapons = game.AddComponent<PickUpWeapons>();
		pickUpWeapons.zoom = Make("ZoomButton", false);
		pickUpWeapons.autoshoot = Make("AutoshootButton", false);
		pickUpWeapons.reload = Make("ReloadButton", false);
		pickUpWeapons.fire = Make("FireButton", false);
		pickUpWeapons.changeWeaponBtn = Make("ChangeWeaponButton", false);
		pickUpWeapons.weaponButtons = Make("WeaponButtons", false);

		// Both doors sit at x=80, and each gets its own hidden no-key text; the tests expect one
		// key to reach both doors.
		GameObject[] doors = { Door("Door"), Door("SecondDoor") };
		game.AddComponent<ActiveKeys>().doors = doors;

		RestrictingPlayerFromCamping camping = Make("Joystick").AddComponent<RestrictingPlayerFromCamping>();
		camping.thumb = Make("Thumb").transform;
		camping.wanringText = Make("CampingWarning", false);
		camping.damageEffect = Make("DamageEffect", false);
		camping.damageEffect.AddComponent<Image>();

		PlayerTriggerController controller = player.AddComponent<PlayerTriggerController>();
		controller.nurses = Make("Nurses", false);
		controller.powerOnScene = Make("PowerOnScene", false);
		controller.placingFuseScene = Make("PlacingFuseScene", false);
		controller.C4placingScene = Make("C4PlacingScene", false);
		controller.Lift = Make("LiftCar");
		controller.Lift.AddComponent<Animation>();
		controller.Lift.AddComponent<AudioSource>();
		controller.explosion = explosion;
		// The charge sits at x=500 on the Hurdle, with the blocked door at 510; the tests expect a
		// player left on the Hurdle to die, and the example steps back to x=480 first.
		controller.c4Object = Make("C4OnHurdle", false, 500);
		controller.bombTimer = Make("BombTimer", false);
		controller.bombTimer.AddComponent<Text>();
		controller.doorToDestroy = Make("BlockedDoor", true, 510);
		// Fuse, LiftFuse and Lift start hidden; the tests expect walking into LiftDummy after
		// power-on to show them.
		controller.fuse = Trigger("Fuse", "Pickup", 40, false);
		controller.explosionPrefab = Make("LiftExplosion", false);
		controller.liftFuseTrigger = Trigger("LiftFuse", "LiftFuse", 50, false);
		controller.liftTrigger = Trigger("Lift", "Lift", 60, false);
		Make("FuseOnLift").tag = "Fuse";
		GameObject elevator = Make("Elevator");
		elevator.tag = "Elevator";
		elevator.AddComponent<Animator>();
		Trigger("MainSwitch", "MainSwitch", 20);
		Trigger("LiftDummy", "LiftDummy", 30);
		Trigger("LiftDoor", "LiftDoor", 70);
		Trigger("Hurdle", "Hurdle", 500);
		Trigger("FinalDoor", "FinalDoor", 600);
		Trigger("Lava", "Lava", 250);
		Trigger("Stone", "Stone", 260);
		// Pickups lie at x=10 to 16, the C4 at 400 and the second Key at 590, just before
		// FinalDoor at 600; all share the Pickup tag that FPSPlayer reacts to.
		Trigger("Pickup_Knife", "Pickup", 10);
		Trigger("Pickup_MP5", "Pickup", 12);
		Trigger("Pickup_Health", "Pickup", 14);
		Trigger("C4", "Pickup", 400);
		Trigger("Key", "Pickup", 16);
		Trigger("Key", "Pickup", 590);

		GameObject enemy = Make("Enemy", true, 300);
		// With 120 starting hit points, 30 left is a fill of 30/120 = 0.25 in the test.
		enemy.AddComponent<CharacterDamage>().hitPoints = 120;
		EnemyHealthBar healthBar = Make("EnemyHealthBar").AddComponent<EnemyHealthBar>();
		healthBar.Enemy = enemy;
		healthBar.FillBar = Make("EnemyHealthFill").AddComponent<Image>();

		HealthGenerators generators = Make("HealthGenerators").AddComponent<HealthGenerators>();
		generators.healthGenerator = healthPickup;
		// The spawn points have no collider of their own; only the pickup copied onto one of them
		// brings one.
		generators.generatorObjects = new GameObject[] { Make("HealthSpawn1", true, 150), Make("HealthSpawn2", true, 160) };

		GameObject[] sections = { Make("Section1"), Make("Section2", false), Make("Section3", false) };
		ActivateEnvironment first = Trigger("Checkpoint1", "Untagged", 100).AddComponent<ActivateEnvironment>();
		first.isFirstCheckPoint = true;
		first.previousChunck = sections[0];
		first.nextChunck = sections[1];
		first.disablingChunks = new GameObject[] { sections[2] };
		ActivateEnvironment second = Trigger("Checkpoint2", "Untagged", 200).AddComponent<ActivateEnvironment>();
		second.is2ndCheckPoint = true;
		second.previousChunck = sections[1];
		second.nextChunck = sections[2];
		second.disablingChunks = new GameObject[] { sections[0] };
		CheckPointSpawn spawn = Make("CheckPointSpawn").AddComponent<CheckPointSpawn>();
		spawn.FpsPlayer = player;
		// Spawn points share the x of the start and the two checkpoints, 0, 100 and 200; the test
		// expects a saved checkpoint 1 to place the player at 100.
		spawn.checkpoints = new GameObject[] { Make("Spawn0", true, 0), Make("Spawn1", true, 100), Make("Spawn2", true, 200) };

		// Awake reaches every object before any Start, so the static instances set in Awake exist
		// when Start runs; hidden objects get neither, since SendMessage skips inactive ones, nor
		// do the templates, being outside the list.
		Send("Awake");
		Send("Start");
	}

	/// <summary>
	/// Places the object on the x axis only, y and z staying 0.
	/// </summary>
	public GameObject Make (string name, bool active = true, float x = 0){
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, 0);
		o.SetActive(active);
		objects.Add(o);
		return o;
	}
	/// <summary>
	/// The BoxCollider gives Touch and OverlapSphere a collider to hand on.
	/// </summary>
	public GameObject Trigger (string name, string tag, float x, bool active = true){
		GameObject o = Make(name, active, x);
		o.tag = tag;
		o.AddComponent<BoxCollider>();
		return o;
	}
	GameObject Door (string name){
		GameObject door = Trigger(name, "Untagged", 80);
		door.AddComponent<Animator>();
		door.AddComponent<AudioSource>();
		door.AddComponent<DoorManager>().noKeyText = Make(name + "NoKeyText", false);
		return door;
	}

	/// <summary>
	/// Sends a message to every object of the scene, as the engine does each frame or step.
	/// </summary>
	public void Send (string message){
		// Iterates a copy, so an object added during the pass gets the message only on the next
		// one instead of breaking the loop.
		foreach (GameObject o in objects.ToArray())
			o.SendMessage(message);
	}
	public void PhysicsSteps (int count){
		for (int i = 0; i < count; i++)
			Send("FixedUpdate");
	}
	/// <summary>
	/// Walks the player into the other object's trigger; both sides get the message.
	/// </summary>
	public void Enter (GameObject other){
		// Moving first puts the player at the trigger's x before any script reacts, so distance
		// checks such as the bomb's see them together.
		player.transform.position = other.transform.position;
		Touch("OnTriggerEnter", other);
	}
	/// <summary>
	/// Each side gets the other's collider; a hidden other ignores the message, but the player
	/// still receives it.
	/// </summary>
	public void Touch (string message, GameObject other){
		player.SendMessage(message, other.GetComponent<Collider>());
		other.SendMessage(message, player.GetComponent<Collider>());
	}
	public void Collide (GameObject other){
		player.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
	}
	/// <summary>
	/// Walks into a pickup, lets one frame run and presses the pick-up button.
	/// </summary>
	public void PickUp (GameObject pickup){
		// Entry sets weaponToPick; the Update frame lets PickUpWeapons copy it before changeWeapon
		// acts as the button press.
		Enter(pickup);
		Send("Update");
		PickUpWeapons.instance.changeWeapon();
	}
}
