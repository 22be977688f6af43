using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the player, the indexes of the main and secondary guns picked up, and the HUD key count.
/// </summary>
public class GameController : MonoBehaviour {
	public static GameController instance;
	public FPSPlayer _fpsPlayer;
	public int mainGunIndex;
	public int secondaryGunIndex;
	public Text keyCountText;

	void Awake(){
		instance = this;
	}
	public void updateKeyCount (int count){
		keyCountText.text = count.ToString();
	}
	/// <summary>
	/// A weapon is held now, so the weapon controls show.
	/// </summary>
	public void OnChangeWeapon (){
		PickUpWeapons.instance.weaponButtons.SetActive(true);
	}
}
