/*
 * A trigger door: a player entering while hasKey is set opens it, otherwise a no-key message shows
 * until the player leaves.
 */
using UnityEngine;

public class DoorManager : MonoBehaviour {
	public static DoorManager instance;
	public bool hasKey;
	bool playedOnce = false;
	public GameObject secondDoor;
	public GameObject noKeyText;
	public GameObject thisdoor;
	void Awake (){
		// With several doors, instance holds whichever ran Awake last; PickUpWeapons and
		// PlayerTriggerController read hasKey only from that one.
		instance = this;
	}
	// Use this for initialization
	void Start () {
		// The animator stays off until openDoor, so the door keeps its closed pose.
		gameObject.GetComponent<Animator>().enabled = false;
	}
	public void openDoor (){
		gameObject.GetComponent<AudioSource>().Play();
		gameObject.GetComponent<Animator>().enabled = true;
		gameObject.GetComponent<Animator>().Play("Door Open");
		// Opening uses up the key: this flag, the shown key count and the flag on every door in
		// ActiveKeys are all cleared.
		hasKey = false;
		GameController.instance.updateKeyCount(0);

		// Disabling the collider stops further trigger events, so the door opens once.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		ActiveKeys.instance.deactiveHasKeys();
	}
	void OnTriggerEnter (Collider col){
		if (col.tag == "Player") {
			if (hasKey) {
				openDoor ();
			}else{
				noKeyText.SetActive (true);
			}
		}
	}
	void OnTriggerExit (Collider col){
		if (col.tag == "Player") {
			noKeyText.SetActive (false);
		}
	}
	public void hasKeyTrue (){
		hasKey = true;
	}
}
