/*
 * Punishes standing still. FixedUpdate counts physics steps and watches the joystick thumb. After
 * 1000 steps, each step in which the thumb is centred drains 0.05 hit points, shows the warning
 * and pulses the damage overlay. Off-centre steps also drain until more than 250 of them have
 * built up, which resets both counters and hides the warning and the overlay. At zero hit points
 * it opens the watch-video dialog once.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestrictingPlayerFromCamping : MonoBehaviour
{
	public Transform thumb;
	public GameObject wanringText;
	public GameObject damageEffect;
	int counter;
	int movedCounter;
	Vector3 normal = new Vector3 (0f, 0f, 0f);
	bool isdead;
	Color tempColor;
	bool alphaComplete;
	public static RestrictingPlayerFromCamping instance;
		// Use this for initialization
		void Awake ()
		{
				instance = this;
				// The overlay is hidden in both Awake and Start, so it starts hidden whichever
				// runs.
				if (damageEffect.activeSelf)
						damageEffect.SetActive (false);
		}

		void Start ()
		{
				if (damageEffect.activeSelf)
						damageEffect.SetActive (false);
				// Alpha is changed on this copy of the colour and written back to the Image.
				tempColor = damageEffect.gameObject.GetComponent<Image> ().color;
				wanringText.SetActive(false);
		}

		void FixedUpdate ()
		{
				counter++;
				// The comparison is exact, so only a thumb fully at rest counts as not moving.
				if (thumb.localPosition.x == 0 && thumb.localPosition.y == 0) {
						forcePlayerToMove ();
				} else {
						movedCounter++;
						// Off-centre steps add up across pauses and are never reset by standing
						// still.
						if (movedCounter > 250) {
								counter = 0;
								movedCounter = 0;
								wanringText.SetActive (false);
								disableEffect ();
						} else {
								forcePlayerToMove ();
						}
				}
		}

		void forcePlayerToMove ()
		{
				if (counter >= 1000) {
						if (GameController.instance._fpsPlayer.hitPoints > 0) {
								// From 100 hit points, 2000 drained steps bring the player to 0.
								GameController.instance._fpsPlayer.hitPoints = GameController.instance._fpsPlayer.hitPoints - 0.05f;
								wanringText.SetActive(true);
								damageEffectMethod ();
						} else if (GameController.instance._fpsPlayer.hitPoints <= 0 && !isdead) {
								isdead = true;
								UIController.instance.watchVideoDialogActive();
				wanringText.SetActive(false);
						}
				}
		}
		/// <summary>
		/// Each call steps the overlay's alpha by 1/255, fading it in to opaque and back out to
		/// clear.
		/// </summary>
		public void damageEffectMethod()
		{
		// LavaDetection also calls this, so lava and camping share one fade cycle: 255 calls to
		// fade in and 255 to fade out.
		damageEffect.SetActive(true);
				if(alphaComplete == false)
		{
					tempColor.a += 1f / 255f;
						if(tempColor.a >= 1f)
						{
							alphaComplete =true;
						}

		}
		else if(alphaComplete) {
					tempColor.a -= 1f / 255f;
					if(tempColor.a <= 0f)
					{
						alphaComplete = false;
					}
				
			}
		damageEffect.GetComponent<Image> ().color = tempColor;
		}
/// <summary>
/// Only hides the overlay; tempColor keeps its alpha, so the next call resumes the fade from that
/// value.
/// </summary>
public void disableEffect()
		{
				damageEffect.SetActive (false);
		}
}
