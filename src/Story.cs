using UnityEngine;

/// <summary>
/// The story images shown as the player moves the story on.
/// </summary>
public class Story : MonoBehaviour {
	public static Story instance;
	public GameObject[] storyImages;

	void Awake(){
		instance = this;
	}
}
