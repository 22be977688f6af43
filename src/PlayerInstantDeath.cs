/*
 * Zeroes the player's hit points whenever this object collides with anything tagged Stone.
 */
using UnityEngine;

public class PlayerInstantDeath : MonoBehaviour {

	void OnCollisionEnter (Collision col){
		if (col.gameObject.tag == "Stone") {
			
			FPSPlayer.instance.hitPoints = 0;
			
		}
		}
}
