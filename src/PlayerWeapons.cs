using UnityEngine;
using System.Collections;

/// <summary>
/// The weapon the player holds, by index.
/// </summary>
public class PlayerWeapons : MonoBehaviour {
	public static PlayerWeapons instance;
	public int currentWeapon;

	void Awake(){
		instance = this;
	}
	public IEnumerator SelectWeapon (int index, bool isPickup, bool isDrop){
		currentWeapon = index;
		yield break;
	}
}
