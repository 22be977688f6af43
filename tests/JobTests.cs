/*
 * Checks each job of the level on a freshly built Level per test: actions go in through Enter,
 * Touch, Collide, PickUp, Send and the controller's button methods, time through Host.Advance, and
 * the assertions read visibility, script fields, HUD text and PlayerPrefs. Building a Level clears
 * the scene's objects and pending calls but not PlayerPrefs or the clock, and static instances
 * last until the next Level's Awake. That is why tests run one at a time, and why a test that
 * depends on a saved value sets it first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static instances, and the engine's clock and PlayerPrefs are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of the level, driven through the level as the host builds it.
/// </summary>
public class JobTests {
	/// <summary>
	/// Read on each use, so they refer to the instances set by the latest Level's Awake.
	/// </summary>
	static UIController ui { get { return UIController.instance; } }
	static PlayerTriggerController story { get { return PlayerTriggerController.instance; } }

	/// <summary>
	/// Walks in, presses power on and waits the 2 s that MainSwitchPlaysThePowerOnSceneOnce shows
	/// the power-on scene to take.
	/// </summary>
	static void PowerOn (Level level){
		level.Enter(level["MainSwitch"]);
		story.PowerOnEnable();
		Host.Advance(2);
	}

	[Fact]
	public void CheckpointTriggersSwapSectionsAndSaveTheCheckpoint (){
		Level level = new Level();
		level.Enter(level["Checkpoint1"]);
		// Checkpoint numbers go under the checkpoint key of PlayerPrefs, which later Levels keep.
		Assert.Equal(1, PlayerPrefs.GetInt("checkpoint", 0));
		level.Enter(level["Checkpoint2"]);
		Assert.Equal(2, PlayerPrefs.GetInt("checkpoint", 0));
		// Section1 is the one checkpoint 2 disables; Section2 and Section3 must both be shown.
		Assert.False(level["Section1"].activeSelf);
		Assert.True(level["Section2"].activeSelf && level["Section3"].activeSelf);
	}

	[Fact]
	public void PlayerStartsAtTheSavedCheckpoint (){
		// Set before building, so the Level's Start sees it; 100 is the x of Spawn1.
		PlayerPrefs.SetInt("checkpoint", 1);
		Level level = new Level();
		Assert.Equal(100, level.player.transform.position.x);
	}

	[Fact]
	public void KeyOpensTheDoorAndIsUsedUp (){
		Level level = new Level();
		GameObject door = level["Door"];
		level.PickUp(level["Key"]);
		// The Key is destroyed, and a destroyed object converts to false even though the list
		// still holds it.
		Assert.False(level["Key"]);
		Assert.Equal("1", GameController.instance.keyCountText.text);
		// One key is credited to both doors; walking into the first must spend it for both.
		Assert.True(level["SecondDoor"].GetComponent<DoorManager>().hasKey);

		level.Enter(door);
		Assert.True(door.GetComponent<AudioSource>().isPlaying);
		Assert.True(door.GetComponent<Animator>().enabled);
		Assert.Equal("Door Open", door.GetComponent<Animator>().playing);
		// The open door also loses its collider, and the key count drops back to 0.
		Assert.False(door.GetComponent<BoxCollider>().enabled);
		Assert.Equal("0", GameController.instance.keyCountText.text);
		Assert.False(door.GetComponent<DoorManager>().hasKey || level["SecondDoor"].GetComponent<DoorManager>().hasKey);
	}

	[Fact]
	public void EnemyHealthBarShowsTheShareOfStartingHitPoints (){
		Level level = new Level();
		level["Enemy"].GetComponent<CharacterDamage>().hitPoints = 30;
		level.Send("Update");
		// 30 of the 120 starting hit points gives 30/120 = 0.25.
		Assert.Equal(0.25f, level["EnemyHealthFill"].GetComponent<Image>().fillAmount);
	}

	/// <summary>
	/// Asserts that no active Health-tagged object exists yet, advances 360 s and returns what is
	/// found then, null if nothing spawned.
	/// </summary>
	public static GameObject HealthPickupAfterBothDelays (){
		Assert.False(GameObject.FindGameObjectWithTag("Health"));
		Host.Advance(360);
		return GameObject.FindGameObjectWithTag("Health");
	}

	[Fact]
	public void HealthGeneratorSpawnsOnePickupThatHealsAndSchedulesTheNext (){
		Level level = new Level();
		// With 239 s passed first and 360 more in the helper, no pickup may exist at 239 s, but
		// one must exist by 599 s.
		Host.Advance(239);
		GameObject pickup = HealthPickupAfterBothDelays();
		float x = pickup.transform.position.x;
		Assert.True(x == 150 || x == 160);
		// Calling the generator again must not add a second pickup: both spawn points lie 5 units
		// from x=155, inside radius 6, yet only one collider may be found.
		HealthGenerators.instance.GeneratorIsActive();
		Assert.Single(Physics.OverlapSphere(new Vector3(155, 0, 0), 6));

		// 80 hit points heal to 100, the pickup is destroyed, and another must appear within the
		// next 360 s.
		level.player.GetComponent<FPSPlayer>().hitPoints = 80;
		level.Enter(pickup);
		Assert.Equal(100, level.player.GetComponent<FPSPlayer>().hitPoints);
		Assert.False(pickup);
		Assert.True(HealthPickupAfterBothDelays());
	}

	[Fact]
	public void LavaTakesTenHitPointsAfterFiftyStaysAndKills (){
		Level level = new Level();
		FPSPlayer player = level.player.GetComponent<FPSPlayer>();
		for (int i = 0; i < 50; i++)
			level.Touch("OnTriggerStay", level["Lava"]);
		// After 50 stays only the damage effect shows; the 51st stay takes 10 hit points.
		Assert.True(level["DamageEffect"].activeSelf);
		Assert.Equal(100, player.hitPoints);
		level.Touch("OnTriggerStay", level["Lava"]);
		Assert.Equal(90, player.hitPoints);

		// From 10 hit points, 51 more stays must open the revive dialog.
		player.hitPoints = 10;
		for (int i = 0; i < 51; i++)
			level.Touch("OnTriggerStay", level["Lava"]);
		Assert.True(ui.watchVideoDialog.activeSelf);
	}

	[Theory]
	[InlineData("Pickup_Knife", 1, false, true, "0001")]
	[InlineData("Pickup_Katana", 2, false, true, "0001")]
	[InlineData("Pickup_Axe", 3, false, true, "0001")]
	[InlineData("Pickup_Shield", 4, false, true, "0001")]
	[InlineData("Pickup_Bow", 5, false, false, "0101")]
	[InlineData("Pickup_MP5", 6, true, false, "1110")]
	[InlineData("Pickup_AK47", 7, true, false, "1110")]
	[InlineData("Pickup_M4", 8, true, false, "1110")]
	[InlineData("Pickup_SRS", 9, true, false, "1110")]
	[InlineData("Pickup_Sniper", 10, true, false, "1110")]
	[InlineData("Pickup_Exotic", 11, true, false, "1110")]
	[InlineData("Pickup_M24", 12, true, false, "1110")]
	[InlineData("Pickup_SVD", 13, true, false, "1110")]
	[InlineData("Pickup_M1911", 14, false, true, "1110")]
	[InlineData("Pickup_Shotgun", 15, true, false, "1110")]
	public void WeaponPickupSelectsItsWeapon (string name, int index, bool mainGun, bool shortRange, string zoomReloadAutoshootFire){
		Level level = new Level();
		// Weapons without a pickup in the level get one made here, tagged Pickup at x=90; the
		// indexer returns null for a missing name, so ?? applies.
		GameObject pickup = level[name] ?? level.Trigger(name, "Pickup", 90);
		// Preset to NO, so YES for indexes 1 to 4 shows that the pickup wrote it.
		PlayerPrefs.SetString("isManualShoot", "NO");
		level.Enter(pickup);
		Assert.True(FPSPlayer.instance.pickWeaponButton.activeSelf);
		level.Send("Update");
		PickUpWeapons.instance.changeWeapon();

		PickUpWeapons pick = PickUpWeapons.instance;
		Assert.Equal(index, PlayerWeapons.instance.currentWeapon);
		Assert.Equal(index, mainGun ? GameController.instance.mainGunIndex : GameController.instance.secondaryGunIndex);
		Assert.Equal(shortRange, pick.shortRangeWeapons);
		// Flags for zoom, reload, autoshoot and fire in that order: 1110 shows the first three
		// with fire hidden, and 0001 shows fire alone.
		Assert.Equal(zoomReloadAutoshootFire, string.Concat(new[] { pick.zoom, pick.reload, pick.autoshoot, pick.fire }.Select(b => b.activeSelf ? "1" : "0")));
		Assert.Equal(index <= 4 ? "YES" : "NO", PlayerPrefs.GetString("isManualShoot", ""));
		Assert.True(pick.weaponButtons.activeSelf);
		// The picked weapon is destroyed and the pick-up button hidden again.
		Assert.False(pickup);
		Assert.False(FPSPlayer.instance.pickWeaponButton.activeSelf);
	}

	[Fact]
	public void HealthFuseAndC4PickupsDoTheirPart (){
		Level level = new Level();
		FPSPlayer.instance.hitPoints = 30;
		level.PickUp(level["Pickup_Health"]);
		Assert.Equal(100, FPSPlayer.instance.hitPoints);
		level.PickUp(level["C4"]);
		Assert.True(story.hasExplosive);
		// The C4 is hidden rather than destroyed, unlike the fuse.
		Assert.False(level["C4"].activeSelf);
		// The fuse starts hidden, and a hidden object ignores messages, so it is shown first.
		level["Fuse"].SetActive(true);
		level.PickUp(level["Fuse"]);
		Assert.True(story.HasFuse);
		Assert.False(level["Fuse"]);

		level.Enter(level["Pickup_Knife"]);
		// Leaving any Pickup-tagged trigger hides the pick-up button.
		level.Touch("OnTriggerExit", level["Pickup_Knife"]);
		Assert.False(FPSPlayer.instance.pickWeaponButton.activeSelf);
	}

	[Fact]
	public void StoneKillsThePlayer (){
		Level level = new Level();
		level.Collide(level["Stone"]);
		Assert.Equal(0, FPSPlayer.instance.hitPoints);
	}

	[Fact]
	public void MainSwitchPlaysThePowerOnSceneOnce (){
		Level level = new Level();
		level.Enter(level["MainSwitch"]);
		Assert.True(ui.powerOn.activeSelf);
		story.PowerOnEnable();
		Assert.False(ui.powerOn.activeSelf || ui.playerControls.activeSelf);
		Assert.True(story.powerOnScene.activeSelf);
		// During the power-on scene the current weapon is 1; two seconds later it is back to 0.
		Assert.Equal(1, PlayerWeapons.instance.currentWeapon);
		Host.Advance(2);
		Assert.True(ui.playerControls.activeSelf && story.nurses.activeSelf && Story.instance.storyImages[1].activeSelf);
		Assert.False(story.powerOnScene.activeSelf);
		Assert.Equal(0, PlayerWeapons.instance.currentWeapon);
		// A second entry, without moving, must not offer the power-on button again.
		level.Touch("OnTriggerEnter", level["MainSwitch"]);
		Assert.False(ui.powerOn.activeSelf);
	}

	[Fact]
	public void PlacedFuseArmsTheLiftWhichRuns (){
		Level level = new Level();
		PowerOn(level);
		level.Enter(level["LiftDummy"]);
		// Walking into LiftDummy after power-on must show the explosion object, both lift triggers
		// and the fuse.
		Assert.True(story.explosionPrefab.activeSelf && story.liftTrigger.activeSelf && story.liftFuseTrigger.activeSelf && story.fuse.activeSelf);
		level.Enter(level["LiftFuse"]);
		Assert.True(ui.LiftFuseText.activeSelf);
		level.Touch("OnTriggerExit", level["LiftFuse"]);
		Assert.False(ui.LiftFuseText.activeSelf);

		level.PickUp(level["Fuse"]);
		// With the fuse held, the LiftFuse trigger offers placing instead of the LiftFuse text.
		level.Enter(level["LiftFuse"]);
		Assert.True(ui.placeFuse.activeSelf);
		story.fusePlacingActive();
		Assert.True(level["FuseOnLift"].activeSelf);
		Assert.False(ui.placeFuse.activeSelf);
		Host.Advance(2);
		// Two seconds after placing, LiftFuse is destroyed; the Lift trigger, once entered, runs
		// the lift and is destroyed as well.
		Assert.False(level["LiftFuse"]);
		level.Enter(level["Lift"]);
		Assert.True(story.Lift.GetComponent<Animation>().isPlaying && story.Lift.GetComponent<AudioSource>().isPlaying);
		Assert.False(level["Lift"]);
	}

	[Fact]
	public void LiftDoorClosesAndItsButtonOpensIt (){
		Level level = new Level();
		PowerOn(level);
		Animator elevator = level["Elevator"].GetComponent<Animator>();
		level.Enter(level["LiftDoor"]);
		// Entering LiftDoor closes the elevator door and offers the button; pressing it flips both
		// flags and hides the button.
		Assert.True(elevator.GetBool("doorClose") && ui.openLiftDoorBTN.activeSelf);
		Assert.False(elevator.GetBool("doorOpen"));
		story.OpenLiftDoor();
		Assert.True(elevator.GetBool("doorOpen"));
		Assert.False(elevator.GetBool("doorClose") || ui.openLiftDoorBTN.activeSelf);
	}

	[Fact]
	public void BombCountsDownThenBlowsTheDoorAndKillsThePlayerNearby (){
		Level level = new Level();
		level.Enter(level["Hurdle"]);
		// Without the C4, the Hurdle shows the find-explosive text.
		Assert.True(ui.FindExplosiveText.activeSelf);
		level.Touch("OnTriggerExit", level["Hurdle"]);
		level.PickUp(level["C4"]);
		level.Enter(level["Hurdle"]);
		Assert.True(ui.placeBomb.activeSelf);
		story.c4Placement();
		// 2.5 s after placing, the charge shows; the timer then reads 5 down to 0, one number per
		// second.
		Host.Advance(2.5f);
		Assert.True(story.c4Object.activeSelf);
		Text timer = story.bombTimer.GetComponent<Text>();
		for (int shown = 5; shown >= 0; shown--) {
			Assert.Equal(shown.ToString(), timer.text);
			Host.Advance(1);
		}
		// After the count, an Explosion-tagged copy is active, BlockedDoor is destroyed, and the
		// player, still on the Hurdle at the charge's x, dies.
		Assert.True(GameObject.FindGameObjectWithTag("Explosion"));
		Assert.False(level["BlockedDoor"]);
		Assert.Equal(0, FPSPlayer.instance.hitPoints);
		Assert.True(ui.watchVideoDialog.activeSelf);
	}

	[Fact]
	public void FinalDoorWithAKeyCompletesTheGame (){
		Level level = new Level();
		level.Enter(level["FinalDoor"]);
		// Without a key the final door does nothing; the Key picked at x=16 is enough.
		Assert.False(ui.gameCompletePanel.activeSelf);
		level.PickUp(level["Key"]);
		level.Enter(level["FinalDoor"]);
		Assert.True(Story.instance.storyImages[3].activeSelf && ui.gameCompletePanel.activeSelf);
	}

	[Fact]
	public void CampingDrainsHitPointsAndOpensTheDialogOnce (){
		Level level = new Level();
		GameObject warning = RestrictingPlayerFromCamping.instance.wanringText;
		// 999 centred steps give no warning; the 1000th shows it and takes 0.05 hit points, 100 to
		// 99.95.
		level.PhysicsSteps(999);
		Assert.False(warning.activeSelf);
		level.PhysicsSteps(1);
		Assert.True(warning.activeSelf);
		Assert.Equal(99.95f, FPSPlayer.instance.hitPoints, 3);

		// From 0.05 hit points, two more steps open the dialog; once it is closed, a further step
		// must not reopen it.
		FPSPlayer.instance.hitPoints = 0.05f;
		level.PhysicsSteps(2);
		Assert.True(ui.watchVideoDialog.activeSelf);
		ui.watchVideoDialog.SetActive(false);
		level.PhysicsSteps(1);
		Assert.False(ui.watchVideoDialog.activeSelf);
	}
}
