using UnityEngine;

/// <summary>
/// Component with no behaviour; attaching it only marks an object.
/// </summary>
public class FuseDetection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
