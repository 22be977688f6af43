/*
 * Spawns one health pickup at a randomly chosen point from generatorObjects after random delays,
 * and spawns no other until that one is collected.
 */
using UnityEngine;

public class HealthGenerators : MonoBehaviour {
	public static HealthGenerators instance;
	public GameObject[] generatorObjects;
	public GameObject healthGenerator;
	public bool isActive;
	public bool canGenerate =true; 
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		// Integer Random.Range excludes its maximum, so each delay is 120 to 179 seconds; the
		// first spawn waits two such delays, 240 to 358 seconds.
		Invoke ("ActivateGenerator", Random.Range(120, 180));
	}

	public void  ActivateGenerator (){
		Invoke ("GeneratorIsActive", Random.Range(120, 180));
	}
	public void GeneratorIsActive (){
		if(!isActive && canGenerate)
		{
			int spawnIndex = Random.Range (0, generatorObjects.Length);
			Instantiate (healthGenerator, generatorObjects [spawnIndex].transform.position, generatorObjects [spawnIndex].transform.rotation);
			isActive = true;
			canGenerate = false;
		}
	}
}
