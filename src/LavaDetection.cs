/*
 * While this object stays in a Lava trigger, a player gets the fading damage overlay each callback
 * and loses 10 hit points every 51st callback.
 */
using UnityEngine;
public class LavaDetection : MonoBehaviour {
	public float lavaDamage;
	private int counter;
	void OnTriggerStay (Collider col){
		// The counter rises on every stay callback, lava or not.
		counter++;
		if (col.gameObject.tag == "Lava") {
			if(gameObject.tag == "Player")
			{
				RestrictingPlayerFromCamping.instance.damageEffectMethod();
				if(counter>50){
					GameController.instance._fpsPlayer.hitPoints = GameController.instance._fpsPlayer.hitPoints -10;
					counter = 0;
				}
			}
			if(GameController.instance._fpsPlayer.hitPoints <=0){
				UIController.instance.watchVideoDialogActive();
			}
		}
	}

}
