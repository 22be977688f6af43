/*
 * Checks game rules on a fresh Level per test: each test sets state through shared singletons or
 * prefs, drives the scene with the Level helper's Enter, Touch, PickUp and PhysicsSteps calls,
 * then asserts on hit points, object activity and UI text.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests {
	static UIController ui { get { return UIController.instance; } }

	/// <summary>
	/// A pickup takes 40 hit points to 65, but 75 only to 100, and 100 stays at 100.
	/// </summary>
	[Theory]
	[InlineData(40, 65)]
	[InlineData(75, 100)]
	[InlineData(100, 100)]
	public void HealthPickupHealsByBand (float before, float after){
		Level level = new Level();
		GameObject pickup = JobTests.HealthPickupAfterBothDelays();
		FPSPlayer.instance.hitPoints = before;
		level.Enter(pickup);
		Assert.Equal(after, FPSPlayer.instance.hitPoints);
	}

	[Fact]
	public void DoorWithoutAKeyShowsItsTextAndStaysShut (){
		Level level = new Level();
		GameObject door = level["Door"];
		GameObject noKeyText = door.GetComponent<DoorManager>().noKeyText;
		level.Enter(door);
		Assert.True(noKeyText.activeSelf);
		Assert.True(door.GetComponent<BoxCollider>().enabled);
		// Leaving the door's trigger must hide the no-key text again.
		level.Touch("OnTriggerExit", door);
		Assert.False(noKeyText.activeSelf);
	}

	[Fact]
	public void SecondKeyIsRefusedWhileOneIsHeld (){
		Level level = new Level();
		level.PickUp(level["Key"]);
		GameObject secondKey = level.objects.FindLast(o => o.name == "Key");
		level.PickUp(secondKey);
		// The refused key stays in the scene and active, and the count still reads 1.
		Assert.True(secondKey && secondKey.activeSelf);
		Assert.Equal("1", GameController.instance.keyCountText.text);
	}

	[Fact]
	public void CheckpointOutsideTheArrayLeavesThePlayerInPlace (){
		// The checkpoint index is stored before the Level is built, and the player is expected to
		// stay at x 5.
		PlayerPrefs.SetInt("checkpoint", 3);
		Level level = new Level();
		Assert.Equal(5, level.player.transform.position.x);
	}

	[Fact]
	public void LiftNeedsPowerAFuseAndThePlacedFuse (){
		Level level = new Level();
		PlayerTriggerController story = PlayerTriggerController.instance;
		story.liftFuseTrigger.SetActive(true);
		level.Enter(level["LiftFuse"]);
		Assert.True(ui.PowerOutText.activeSelf);
		level.Enter(level["LiftDummy"]);
		Assert.False(story.fuse.activeSelf);

		story.liftTrigger.SetActive(true);
		level.Enter(level["Lift"]);
		Assert.True(ui.FuseDamagedText.activeSelf);
		// The lift trigger is left before HasFuse is set, so the second Enter counts as a new
		// entry.
		level.Touch("OnTriggerExit", level["Lift"]);
		story.HasFuse = true;
		level.Enter(level["Lift"]);
		Assert.False(ui.FuseDamagedText.activeSelf || story.Lift.GetComponent<Animation>().isPlaying);
		Assert.True(level["Lift"]);
	}

	[Fact]
	public void MovingTheStickForOver250StepsEndsTheCamping (){
		Level level = new Level();
		RestrictingPlayerFromCamping camping = RestrictingPlayerFromCamping.instance;
		level.PhysicsSteps(1000);
		camping.thumb.localPosition = new Vector3(1, 0, 0);
		// After 1000 idle steps, 251 steps with the stick off-centre must turn off both the
		// warning and the damage effect.
		level.PhysicsSteps(251);
		Assert.False(camping.wanringText.activeSelf || camping.damageEffect.activeSelf);
		float hitPoints = FPSPlayer.instance.hitPoints;
		camping.thumb.localPosition = new Vector3(0, 0, 0);
		level.PhysicsSteps(998);
		Assert.Equal(hitPoints, FPSPlayer.instance.hitPoints);
	}
}
