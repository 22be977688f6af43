using UnityEngine;

/// <summary>
/// Trigger volume that swaps level sections when the player walks in and may record a checkpoint
/// index.
/// </summary>
public class ActivateEnvironment : MonoBehaviour {
	public static ActivateEnvironment instance;
	public GameObject nextChunck;// this is the chunck you wish to activate
	public GameObject previousChunck;
	public GameObject[] disablingChunks;// this is the chunck you wish to deactivate
	public bool isFirstCheckPoint;
	public bool is2ndCheckPoint;
	// Use this for initialization
	void Awake(){
		instance = this;
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player") {
			// Deactivation runs first, so a chunk listed both here and as next or previous ends up
			// active.
			for( int i =0; i < disablingChunks.Length; i++){
				disablingChunks[i].SetActive(false ); // here we are deactivation the chunck
			}
			if(nextChunck )
				nextChunck.SetActive(true);// here we are activating the chunck

			if(previousChunck)
				previousChunck.SetActive(true);

			// Reads this component's own flags; the first checkpoint flag wins if both are set.
			if(gameObject.GetComponent<ActivateEnvironment>().isFirstCheckPoint)
				PlayerPrefs.SetInt("checkpoint",1);
			else if(gameObject.GetComponent<ActivateEnvironment>().is2ndCheckPoint)
				PlayerPrefs.SetInt("checkpoint",2);

		}
	}
}
