/*
 * At start, moves FpsPlayer to the checkpoint whose array index equals the saved "checkpoint"
 * preference (default 0); a value outside the array leaves the player where it is.
 */
using UnityEngine;

public class CheckPointSpawn : MonoBehaviour {
	public GameObject[] checkpoints;
	public GameObject FpsPlayer;
	// Use this for initialization
	void Start () {
		int savedCheckpoint = PlayerPrefs.GetInt ("checkpoint",0);
		for(int i =0;i<checkpoints.Length;i++){
			if(i==savedCheckpoint)
			{
				FpsPlayer.transform.position = checkpoints[i].transform.position;
			}
		}
	}
}
