using UnityEngine;

/// <summary>
/// The player's hit points and the pickup in reach, which PickUpWeapons copies on its next frame.
/// </summary>
public class FPSPlayer : MonoBehaviour {
	public static FPSPlayer instance;
	public float hitPoints = 100f;
	public GameObject pickWeaponButton;
	[HideInInspector]
	public GameObject weaponToPick;

	void Awake(){
		instance = this;
	}
	void OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "Pickup") {
			weaponToPick = other.gameObject;
			pickWeaponButton.SetActive(true);
			PickUpWeapons.instance.weaponIsPicked = true;
		}
	}
	void OnTriggerExit (Collider other){
		if (other.gameObject.tag == "Pickup") {
			pickWeaponButton.SetActive(false);
		}
	}
	public void Die (){
		UIController.instance.watchVideoDialogActive();
	}
}
