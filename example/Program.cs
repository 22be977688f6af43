/*
 * Plays the level through as a console run: Load builds a Level and takes a snapshot, then each
 * Step runs one player action, takes a new snapshot and prints only the entries that differ. The
 * snapshot maps every listed object to shown, hidden or destroyed and adds readings from the
 * scripts, the timed pickups and the HUD. Main follows the story in order, since later steps need
 * triggers and items that earlier ones unlock, and ends with a death and a second Load that keeps
 * PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: loads the level, plays it through as a player would and prints after
/// each step what changed, read from the level's objects.
/// </summary>
public static class Program {
	static Level level;
	/// <summary>
	/// The snapshot printed last; Step compares against it and then replaces it.
	/// </summary>
	static Dictionary<string, string> last;

	static Dictionary<string, string> Read (){
		Dictionary<string, string> state = new Dictionary<string, string>();
		foreach (GameObject o in level.objects)
			state[state.ContainsKey(o.name) ? o.name + " 2" : o.name] = !o ? "destroyed" : o.activeSelf ? "shown" : "hidden";
		// Only active objects in the current scene are found, so the Health template never counts,
		// only a copy of it.
		GameObject health = GameObject.FindGameObjectWithTag("Health");
		state["health pickup"] = health ? "at x=" + health.transform.position.x : "none";
		state["explosion"] = GameObject.FindGameObjectWithTag("Explosion") ? "appeared" : "none";
		state["player at x"] = level.player.transform.position.x.ToString();
		state["hit points"] = FPSPlayer.instance.hitPoints.ToString("0.##");
		state["key count"] = GameController.instance.keyCountText.text;
		state["weapon"] = PlayerWeapons.instance.currentWeapon.ToString();
		state["checkpoint"] = PlayerPrefs.GetInt("checkpoint", 0).ToString();
		state["timer"] = level["BombTimer"].GetComponent<Text>().text;
		state["enemy health bar"] = level["EnemyHealthFill"].GetComponent<Image>().fillAmount.ToString();
		// playing stays null until a state is played, shown here as off.
		state["Door animator"] = level["Door"].GetComponent<Animator>().playing ?? "off";
		state["lift"] = level["LiftCar"].GetComponent<Animation>().isPlaying ? "running" : "still";
		Animator elevator = level["Elevator"].GetComponent<Animator>();
		// doorOpen is checked first, so a door with both flags set reads open.
		state["elevator door"] = elevator.GetBool("doorOpen") ? "open" : elevator.GetBool("doorClose") ? "closed" : "as placed";
		return state;
	}

	static void Load (string what){
		level = new Level();
		last = Read();
		Console.WriteLine(what + ": " + string.Join(", ", new[] { "player at x", "hit points", "checkpoint", "weapon" }.Select(k => k + " " + last[k])));
	}

	static void Step (string action, Action act){
		act();
		Dictionary<string, string> now = Read();
		// Every Read of one level yields the same keys, so each can be looked up in last.
		string changes = string.Join(", ", now.Where(p => last[p.Key] != p.Value).Select(p => p.Key + " " + p.Value));
		Console.WriteLine(action + ": " + (changes == "" ? "nothing changes" : changes));
		last = now;
	}

	static void Walk (string name){
		Step("walks into " + name, () => level.Enter(level[name]));
	}
	static void Leave (string name){
		Step("walks out of " + name, () => level.Touch("OnTriggerExit", level[name]));
	}
	static void PickUp (string name){
		Step("picks up " + name, () => level.PickUp(level[name]));
	}
	static void Wait (float seconds){
		Step("waits " + seconds + " s", () => Host.Advance(seconds));
	}
	static void InLava (int stays){
		// The tests expect no damage for the first 50 stays and 10 hit points taken on the 51st.
		Step("stands in Lava for " + stays + " physics steps", () => {
			for (int i = 0; i < stays; i++)
				level.Touch("OnTriggerStay", level["Lava"]);
		});
	}

	public static void Main (){
		Load("level loaded");
		// Refers to this level's controller until the second Load.
		PlayerTriggerController story = PlayerTriggerController.instance;
		Walk("Checkpoint1");
		Walk("Door");
		Leave("Door");
		Walk("Pickup_Knife");
		// Walking in only shows the pick-up button; this frame and press finish picking up the
		// knife.
		Step("next frame, presses pick up", () => {
			level.Send("Update");
			PickUpWeapons.instance.changeWeapon();
		});
		PickUp("Pickup_MP5");
		InLava(51);
		PickUp("Pickup_Health");
		InLava(102);
		Wait(360);
		Step("walks into the health pickup", () => level.Enter(GameObject.FindGameObjectWithTag("Health")));
		Step("shoots the enemy down to 30 of 120 hit points", () => {
			// Sets the enemy's hit points directly instead of firing; the Update lets the health
			// bar show 30/120 = 0.25.
			level["Enemy"].GetComponent<CharacterDamage>().hitPoints = 30;
			level.Send("Update");
		});

		Walk("MainSwitch");
		Step("presses power on", story.PowerOnEnable);
		Wait(2);
		Walk("LiftDummy");
		Walk("LiftFuse");
		Leave("LiftFuse");
		PickUp("Fuse");
		Walk("LiftFuse");
		Step("presses place fuse", story.fusePlacingActive);
		Wait(2);
		Walk("Lift");
		Walk("LiftDoor");
		Step("presses open lift door", story.OpenLiftDoor);
		Walk("Checkpoint2");
		Walk("Hurdle");
		Leave("Hurdle");
		PickUp("C4");
		Walk("Hurdle");
		Step("presses place bomb", story.c4Placement);
		Wait(2.5f);
		// x=480 is 20 units back from the charge at 500; the six one-second waits print the
		// countdown one number at a time.
		Step("steps back 20 units", () => level.player.transform.position = new Vector3(480, 0, 0));
		for (int i = 0; i < 6; i++)
			Wait(1);
		PickUp("Key");
		Walk("Door");
		// The indexer gives the first Key, at x=16, so the one at 590 is fetched with FindLast.
		Step("picks up the Key by FinalDoor", () => level.PickUp(level.objects.FindLast(o => o.name == "Key")));
		Walk("FinalDoor");

		// The test expects the 1000th step with the stick centred to show the camping warning.
		Step("leaves the stick centred for 1000 physics steps", () => level.PhysicsSteps(1000));
		Step("moves the stick for 251 physics steps", () => {
			RestrictingPlayerFromCamping.instance.thumb.localPosition = new Vector3(0, 1, 0);
			level.PhysicsSteps(251);
		});
		Step("lets go of the stick and falls onto Stone", () => {
			RestrictingPlayerFromCamping.instance.thumb.localPosition = new Vector3(0, 0, 0);
			level.Collide(level["Stone"]);
		});
		Step("lies still for 1000 physics steps", () => level.PhysicsSteps(1000));
		// The new Level drops the old objects, but PlayerPrefs keep the saved checkpoint, which
		// the load line prints.
		Load("new scene after the death");
	}
}
