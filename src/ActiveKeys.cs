/*
 * Sets or clears hasKey on the DoorManager of each object in doors, so one key pickup or one
 * opened door changes them all.
 */
using UnityEngine;

public class ActiveKeys : MonoBehaviour {
	public static ActiveKeys instance;

	public GameObject[] doors;
	// Use this for initialization
	void Awake(){
		instance = this;
	}
	public void activeHasKeys (){
		for (int i = 0; i < doors.Length; i++) {
			doors[i].GetComponent<DoorManager>().hasKey = true;
		}
	}
	public void deactiveHasKeys (){
		for (int i = 0; i < doors.Length; i++) {
			doors[i].GetComponent<DoorManager>().hasKey = false;
		}
	}
}
