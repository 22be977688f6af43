using UnityEngine;

/// <summary>
/// The prompts, buttons and panels that the story scripts show and hide.
/// </summary>
public class UIController : MonoBehaviour {
	public static UIController instance;
	public GameObject powerOn;
	public GameObject LiftFuseText;
	public GameObject placeFuse;
	public GameObject PowerOutText;
	public GameObject FuseDamagedText;
	public GameObject FindExplosiveText;
	public GameObject placeBomb;
	public GameObject openLiftDoorBTN;
	public GameObject playerControls;
	public GameObject watchVideoDialog;
	public GameObject gameCompletePanel;

	void Awake(){
		instance = this;
	}
	/// <summary>
	/// Offers the revive video on death; the video ad itself lies outside this level.
	/// </summary>
	public void watchVideoDialogActive (){
		watchVideoDialog.SetActive(true);
	}
	public void OnGameComplete (){
		gameCompletePanel.SetActive(true);
	}
}
