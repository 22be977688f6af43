/*
 * Drives the level's scripted steps from the player's trigger contacts: each tagged trigger shows
 * a prompt, hides one or advances a step, and the public methods carry the steps out. Power must
 * be on before the fuse prompt appears, and the lift moves only after the fuse is placed; the C4
 * step depends only on holding the explosive. Each action hides the player controls, shows a scene
 * object and uses Invoke to restore them after 2 or 2.5 seconds. HasFuse and hasExplosive are set
 * by PickUpWeapons, and the other flags carry state between the steps here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PlayerTriggerController : MonoBehaviour
{
	public static PlayerTriggerController instance;
	public GameObject nurses;
	public GameObject powerOnScene;
	public GameObject placingFuseScene;
	public GameObject C4placingScene;
	public GameObject Lift;
	public GameObject explosion;
	public GameObject c4Object;
	public GameObject bombTimer;
	public GameObject doorToDestroy;
	public GameObject fuse;
	public GameObject explosionPrefab;
	/// <summary>
	/// Once the power is turned on, the MainSwitch trigger no longer shows its prompt.
	/// </summary>
	private bool isPlayedOnce;

	bool isPowerOn;
	bool isClosed;
	public GameObject liftFuseTrigger;
	public GameObject liftTrigger;

	GameObject FuseObjectOnLift;
	/// <summary>
	/// The trigger object the current prompt refers to; the matching action destroys it.
	/// </summary>
	GameObject tempObject;
	GameObject elevator;
	public bool HasFuse = false;
	public bool hasExplosive = false;
	bool isfirsttime;

	/// <summary>
	/// The bomb countdown: it shows 5 down to 0, one number per second, and 100 marks the countdown
	/// as finished.
	/// </summary>
	private int countDown = 6;
	/// <summary>
	/// Guards the detonation so it runs only once.
	/// </summary>
	private bool isInstantiated;

	void Awake ()
	{
		instance = this;
	}
	void Start (){
		// Unity's tag search finds only active objects, so the fuse model must be active at load;
		// it is then hidden until the fuse is placed.
		FuseObjectOnLift = GameObject.FindGameObjectWithTag ("Fuse");
		elevator = GameObject.FindGameObjectWithTag ("Elevator");

		if (FuseObjectOnLift)
			FuseObjectOnLift.SetActive (false);
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "MainSwitch" && isPlayedOnce==false) {
			// The switch is remembered so PowerOnEnable can destroy it.
			tempObject = other.gameObject;
			UIController.instance.powerOn.SetActive (true);
		} else if (other.gameObject.tag == "LiftFuse") {
			// Power on without a fuse asks for the fuse, power on with a fuse offers placement,
			// and power off without a fuse shows the power-out text; power off with a fuse shows
			// nothing.
			if (isPowerOn && !HasFuse) {
				UIController.instance.LiftFuseText.SetActive (true);
			}else if(isPowerOn && HasFuse){
				tempObject = other.gameObject;
				UIController.instance.placeFuse.SetActive (true);
			}else if (!HasFuse)
				UIController.instance.PowerOutText.SetActive (true);
		} else if (other.gameObject.tag == "Lift") {
			if (HasFuse) {
				// isClosed becomes true only after the fuse is placed; clearing it and destroying
				// the trigger make the lift play once.
				if (isClosed) {
					isClosed = false;
					Destroy (other.gameObject);
					Lift.GetComponent<Animation>().Play ();
					Lift.GetComponent<AudioSource>().Play ();

				}
			} else {
				UIController.instance.FuseDamagedText.SetActive (true);
			}
		} else if (other.gameObject.tag == "Hurdle" && hasExplosive == false) {
			UIController.instance.FindExplosiveText.SetActive(true);
		} else if (other.gameObject.tag == "Hurdle" && hasExplosive == true) {
			UIController.instance.placeBomb.SetActive(true);
		}else if(other.gameObject.tag == "LiftDummy" && isPowerOn){
			explosionPrefab.SetActive (true);			
			liftTrigger.SetActive (true);
			liftFuseTrigger.SetActive (true);
			fuse.SetActive (true);
			Destroy(other.gameObject);
		}else if(other.gameObject.tag == "LiftDoor" && isPowerOn){
			// Closes the elevator door and offers the button that calls OpenLiftDoor.
			if (elevator) {
				
				elevator.GetComponent<Animator> ().SetBool ("doorClose", true);
				elevator.GetComponent<Animator> ().SetBool ("doorOpen", false);
				UIController.instance.openLiftDoorBTN.SetActive (true);
			}
			
		}else if(other.gameObject.tag == "FinalDoor" && DoorManager.instance.hasKey == true){
			Story.instance.storyImages[3].SetActive(true);
			UIController.instance.OnGameComplete();
		}
	}
	void OnTriggerExit(Collider other)
	{
		// Each exit branch hides what the matching enter branch could have shown.
		if (other.gameObject.tag == "MainSwitch") {
			tempObject = null;
			UIController.instance.powerOn.SetActive (false);
		} else if (other.gameObject.tag == "LiftFuse") {
			UIController.instance.placeFuse.SetActive (false);
			if (isPowerOn)
				UIController.instance.LiftFuseText.SetActive (false);
			else
				UIController.instance.PowerOutText.SetActive (false);

		} else if (other.gameObject.tag == "Lift") {
			if (!HasFuse){
				UIController.instance.FuseDamagedText.SetActive (false);
				}
		} else if (other.gameObject.tag == "Hurdle") {
			UIController.instance.placeBomb.SetActive(false);
			UIController.instance.FindExplosiveText.SetActive(false);
		}
	}
	public void OpenLiftDoor(){
		if (elevator) {
			
			elevator.GetComponent<Animator> ().SetBool ("doorOpen", true);
			elevator.GetComponent<Animator> ().SetBool ("doorClose", false);
			UIController.instance.openLiftDoorBTN.SetActive (false);
		}
	}
	/// <summary>
	/// Hides the prompt, destroys the switch and blocks the prompt from showing again, then plays
	/// powerOnScene with slot 1 selected. Invoke finds PowerOnDisable by its name string, so
	/// renaming that method breaks the call without a compile error.
	/// </summary>
	public void PowerOnEnable ()
	{
		UIController.instance.powerOn.SetActive (false);
		isPlayedOnce = true;

		Destroy (tempObject);
		UIController.instance.playerControls.SetActive (false);

		isPowerOn = true;
		StartCoroutine(PlayerWeapons.instance.SelectWeapon(1,false,false));
		powerOnScene.SetActive (true);
		Invoke ("PowerOnDisable", 2f);
	}
	/// <summary>
	/// Ends the power cut-scene, shows the nurses and story image 1, and returns to slot 0.
	/// </summary>
	public void PowerOnDisable (){
		UIController.instance.playerControls.SetActive (true);
		powerOnScene.SetActive (false);
		nurses.SetActive (true);
		Story.instance.storyImages[1].SetActive(true);
		StartCoroutine(PlayerWeapons.instance.SelectWeapon(0,false,false));

	}
	/// <summary>
	/// Relies on tempObject still being the LiftFuse trigger from OnTriggerEnter and on
	/// FuseObjectOnLift having been found in Start.
	/// </summary>
	public void fusePlacingActive (){
		StartCoroutine(PlayerWeapons.instance.SelectWeapon(1,false,false));
		Destroy (tempObject);
		UIController.instance.placeFuse.SetActive (false);
		FuseObjectOnLift.SetActive (true);
		UIController.instance.playerControls.SetActive (false);

			placingFuseScene.SetActive (true);
			Invoke ("fusePlacingDeActive", 2f);
	}
	public void fusePlacingDeActive (){
		liftTrigger.SetActive (true);

		UIController.instance.playerControls.SetActive (true);
		placingFuseScene.SetActive (false);
		// Arms the Lift trigger; the destroyed fuse trigger cannot prompt again.
		isClosed = true;
		if (liftFuseTrigger) {
			Destroy(liftFuseTrigger);
		}
			StartCoroutine(PlayerWeapons.instance.SelectWeapon(0,false,false));
				
	}
	public void showExplosion (){
		if(isfirsttime==false)
		{
			Instantiate (explosion, c4Object.transform.position, c4Object.transform.rotation);
			Destroy(c4Object);
		}
	}
	/// <summary>
	/// Clearing hasExplosive means that entering the Hurdle again shows the find-explosive text
	/// instead of the place-bomb prompt.
	/// </summary>
	public void c4Placement (){
		UIController.instance.placeBomb.SetActive (false);
		StartCoroutine(PlayerWeapons.instance.SelectWeapon(1,false,false));
		UIController.instance.playerControls.SetActive (false);
		C4placingScene.SetActive (true);
		hasExplosive = false;
		Invoke ("c4PlacementOver", 2.5f);
	}
	/// <summary>
	/// Shows the C4 and the timer and starts the countdown.
	/// </summary>
	public void c4PlacementOver (){
		c4Object.SetActive (true);
		UIController.instance.playerControls.SetActive (true);
		C4placingScene.SetActive (false);
		bombTimer.SetActive (true);
		bombTimerCalculation ();
		StartCoroutine(PlayerWeapons.instance.SelectWeapon(0,false,false));
	}
	public void bombTimerCalculation(){
		StartCoroutine (StartTimer ());
	}
	/// <summary>
	/// Runs when the timer reaches 0: plays the explosion, removes doorToDestroy and kills any
	/// player within 12 units. Unity delays Destroy until the end of the frame, so c4Object's
	/// position can still be read after showExplosion.
	/// </summary>
	public void stopCountdown ()
	{
		StopCoroutine (StartTimer ());
		showExplosion ();
		Destroy (doorToDestroy);
		ExplosionDamage (c4Object.transform.position, 12);
		
	}
	/// <summary>
	/// Sets every collider in range that has an FPSPlayer to 0 hit points and calls Die on it.
	/// </summary>
	private void ExplosionDamage(Vector3 center, float radius) {
			Collider[] hitColliders = Physics.OverlapSphere(center, radius);
			for (int i = 0; i < hitColliders.Length; i++) {
				if(hitColliders[i].GetComponent<FPSPlayer>())
				{
					hitColliders[i].GetComponent<FPSPlayer>().hitPoints = 0;
					hitColliders[i].GetComponent<FPSPlayer>().Die();
				}
				
			}
		
	}
	private IEnumerator StartTimer()
	{
		// Trace: from 6, the timer shows 5 at once and 0 after 5 seconds; on the next pass, 6
		// seconds after the start, it detonates, and setting 100 ends the loop.
		while (countDown != 100) {
						if (countDown > 0) {
						countDown--;
						bombTimer.GetComponent<Text> ().text = countDown.ToString ();
						yield return new WaitForSeconds (1);
				} else if (isInstantiated == false) {
						bombTimer.SetActive (false);
						isInstantiated = true;
						stopCountdown ();
						countDown = 100;


				}
		}
	}


}
