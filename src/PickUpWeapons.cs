/*
 * Handles the pick-up action: Update copies the object the player targets from FPSPlayer when
 * weaponIsPicked is set, and changeWeapon acts on it by its exact name. Weapon pickups select a
 * slot in PlayerWeapons, store it as GameController's main or secondary gun index and set which
 * control buttons are visible. Fuse and C4 pickups set flags read by PlayerTriggerController, the
 * health pickup sets hit points, and the key arms the doors. A name that matches none of these
 * still plays the pick-up sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickUpWeapons : MonoBehaviour{
	public static PickUpWeapons instance;
	[HideInInspector]
	public GameObject weaponToPick;
	public GameObject zoom;
	public GameObject autoshoot;
	public GameObject reload;
	public GameObject fire;
	public GameObject changeWeaponBtn;
	/// <summary>
	/// Set true for the knife, katana, axe, shield and M1911, and false for the bow and the other
	/// guns.
	/// </summary>
	public bool shortRangeWeapons;
	/// <summary>
	/// A one-shot request: Update copies the target once and then clears it.
	/// </summary>
	public bool weaponIsPicked;
	public GameObject weaponButtons;

	void Awake (){
		instance = this;
	}

	void Update (){
		if (weaponIsPicked) {
			weaponToPick = FPSPlayer.instance.weaponToPick;
			weaponIsPicked = false;
		}
	}
	public void changeWeapon (){
		// Unity reports destroyed objects as null, so once a pickup has been destroyed, pressing
		// the button again does nothing until a new target is copied.
		if (weaponToPick != null) {
			// The pick button is hidden before the name is checked, so it disappears even for an
			// unmatched or refused pickup.
			if(FPSPlayer.instance.pickWeaponButton.activeSelf)
				FPSPlayer.instance.pickWeaponButton.SetActive(false);
			// Names must match exactly; an object named otherwise falls through all branches.
			if (weaponToPick.name == "Fuse") {
				Destroy (weaponToPick);
				// HasFuse gates the lift fuse prompt and the lift itself in
				// PlayerTriggerController.
				PlayerTriggerController.instance.HasFuse =true;
			}else if(weaponToPick.name == "C4"){
				// The C4 is only hidden, not destroyed; hasExplosive switches the Hurdle trigger
				// from the find-explosive text to the place-bomb prompt.
				weaponToPick.SetActive(false);
				PlayerTriggerController.instance.hasExplosive =true;
			}else if (weaponToPick.name == "Pickup_Knife") {
				// The selection coroutine runs on this component, so it stops if this object is
				// disabled or destroyed.
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(1,false,false));
				// Slots 1 to 5 and 14 are stored as secondaryGunIndex; slots 6 to 13 and 15 are
				// stored as mainGunIndex.
				GameController.instance.secondaryGunIndex = 1;
				Destroy(weaponToPick);
				// Only the four melee pickups write isManualShoot, and they save it at once; the
				// bow and the guns leave the preference unchanged.
				PlayerPrefs.SetString("isManualShoot","YES");
				PlayerPrefs.Save ();
				shortRangeWeapons = true;
				// Melee weapons hide zoom, reload and autoshoot and show only fire.
				zoom.SetActive(false);
				reload.SetActive(false);
				autoshoot.SetActive(false);
				fire.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_Katana") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(2,false,false));
				GameController.instance.secondaryGunIndex = 2;
				Destroy(weaponToPick);
				PlayerPrefs.SetString("isManualShoot","YES");
				PlayerPrefs.Save ();
				shortRangeWeapons = true;
				zoom.SetActive(false);
				reload.SetActive(false);
				autoshoot.SetActive(false);
				fire.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_Axe") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(3,false,false));
				GameController.instance.secondaryGunIndex = 3;
				Destroy(weaponToPick);
				PlayerPrefs.SetString("isManualShoot","YES");

				PlayerPrefs.Save ();
				shortRangeWeapons = true;
				zoom.SetActive(false);
				reload.SetActive(false);
				autoshoot.SetActive(false);
				fire.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_Shield") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(4,false,false));
				GameController.instance.secondaryGunIndex = 4;
				Destroy(weaponToPick);
				PlayerPrefs.SetString("isManualShoot","YES");

				PlayerPrefs.Save ();
				shortRangeWeapons = true;
				zoom.SetActive(false);
				reload.SetActive(false);
				autoshoot.SetActive(false);
				fire.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_Bow") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(5,false,false));
				GameController.instance.secondaryGunIndex = 5;
				Destroy(weaponToPick);

				// The bow shows reload and fire and leaves zoom and autoshoot as they were.
				shortRangeWeapons = false;
				reload.SetActive(true);
				fire.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_MP5") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(6,false,false));
				GameController.instance.mainGunIndex = 6;
				Destroy(weaponToPick);

				shortRangeWeapons = false;
				// Guns show zoom, reload and autoshoot and leave fire as it was.
				zoom.SetActive(true);
				reload.SetActive(true);
				autoshoot.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_AK47") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(7,false,false));
				GameController.instance.mainGunIndex = 7;
				Destroy(weaponToPick);

				shortRangeWeapons = false;
				zoom.SetActive(true);
				reload.SetActive(true);
				autoshoot.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_M4") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(8,false,false));
				GameController.instance.mainGunIndex = 8;
				Destroy(weaponToPick);

				shortRangeWeapons = false;
				zoom.SetActive(true);
				reload.SetActive(true);
				autoshoot.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_SRS") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(9,false,false));
				GameController.instance.mainGunIndex = 9;
				Destroy(weaponToPick);

				shortRangeWeapons = false;
				zoom.SetActive(true);
				reload.SetActive(true);
				autoshoot.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_Sniper") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(10,false,false));
				GameController.instance.mainGunIndex = 10;
				Destroy(weaponToPick);

				shortRangeWeapons = false;
				zoom.SetActive(true);
				reload.SetActive(true);
				autoshoot.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_Exotic") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(11,false,false));
				GameController.instance.mainGunIndex = 11;
				Destroy(weaponToPick);

				shortRangeWeapons = false;
				zoom.SetActive(true);
				reload.SetActive(true);
				autoshoot.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_M24") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(12,false,false));
				GameController.instance.mainGunIndex = 12;
				Destroy(weaponToPick);

				shortRangeWeapons = false;
				zoom.SetActive(true);
				reload.SetActive(true);
				autoshoot.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_SVD") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(13,false,false));
				GameController.instance.mainGunIndex = 13;
				Destroy(weaponToPick);

				shortRangeWeapons = false;
				zoom.SetActive(true);
				reload.SetActive(true);
				autoshoot.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_M1911") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(14,false,false));
				GameController.instance.secondaryGunIndex = 14;
				Destroy(weaponToPick);

				// The M1911 counts as short range and uses the secondary slot, yet it gets the
				// full gun button set.
				shortRangeWeapons = true;
				zoom.SetActive(true);
				reload.SetActive(true);
				autoshoot.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_Shotgun") {
				StartCoroutine(PlayerWeapons.instance.SelectWeapon(15,false,false));
				GameController.instance.mainGunIndex = 15;
				Destroy(weaponToPick);

				shortRangeWeapons = false;
				zoom.SetActive(true);
				reload.SetActive(true);
				autoshoot.SetActive(true);
				GameController.instance.OnChangeWeapon();
			}else if (weaponToPick.name == "Pickup_Health") {
				// Only a living, hurt player is healed, to exactly 100; the pickup is destroyed
				// either way, so at full health it is used up for nothing.
				if (FPSPlayer.instance.hitPoints < 100 && FPSPlayer.instance.hitPoints > 0) {
					FPSPlayer.instance.hitPoints = 100;
				}
				Destroy (weaponToPick);
			}else if (weaponToPick.name == "Key") {
				// A key is taken only if the DoorManager instance has none; taking it arms every
				// door in ActiveKeys and shows a count of 1. Otherwise the key stays in the world.
				if (DoorManager.instance.hasKey == false) {
					ActiveKeys.instance.activeHasKeys();
					DoorManager.instance.hasKeyTrue ();
					Destroy (weaponToPick);
					GameController.instance.updateKeyCount(1);
					
				}else{
					print ("it already has keys");
				}
			}
			// Plays for any non-null target, including a refused key and an unmatched name.
			GetComponent<AudioSource>().Play();
		}
		
	}
}
