using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a UI bar with the enemy's remaining hit points as a fraction of its starting value.
/// </summary>
public class EnemyHealthBar : MonoBehaviour {
	public float maxHealth;
	public float currentHealth;
	public Image FillBar;
	public GameObject Enemy;
	// Use this for initialization
	void Start () {
		// Hit points at Start are taken as the maximum, so damage taken before Start shrinks the
		// scale.
		maxHealth = Enemy.GetComponent<CharacterDamage> ().hitPoints;
	}
	
	// Update is called once per frame
	void Update () {
		// Multiplying by 100 then dividing by 100 gives the plain ratio, e.g. 30 of 120 gives
		// 0.25.
		FillBar.fillAmount = (Enemy.GetComponent<CharacterDamage> ().hitPoints * 100 / maxHealth) /100;
	}
}
