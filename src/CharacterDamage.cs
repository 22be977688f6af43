using UnityEngine;

/// <summary>
/// An enemy's hit points.
/// </summary>
public class CharacterDamage : MonoBehaviour {
	public float hitPoints;
}
