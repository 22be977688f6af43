/*
 * A spawned health pickup: on player contact it heals, resets the HealthGenerators flags so
 * another may spawn, schedules the next spawn and destroys itself.
 */
using UnityEngine;

public class HealthGeneratorObject : MonoBehaviour {

	void OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "Player") {
			float tempHealth = other.GetComponent<FPSPlayer> ().hitPoints;
			// From 75 up heals to 100; below 75 adds 25, e.g. 40 becomes 65. Full or dead players
			// gain nothing.
			if (tempHealth < 100f && tempHealth >=75f) {
				other.GetComponent<FPSPlayer> ().hitPoints = 100f;
			} else if (tempHealth <75f && tempHealth >0) {
				other.GetComponent<FPSPlayer> ().hitPoints = tempHealth + 25;
			}
			print ("health generated");
			// Both flags matter: GeneratorIsActive spawns only when isActive is false and
			// canGenerate is true.
			HealthGenerators.instance.isActive = false;
			HealthGenerators.instance.canGenerate = true;
			ActivateGenerator();
			Destroy (gameObject);
		}
	}
	void ActivateGenerator (){
		HealthGenerators.instance.ActivateGenerator ();
	}
}
