using UnityEngine;

/// <summary>
/// Health of a metal scanner, and room, the parts it has picked up (see pickUpParts).
/// </summary>
[System.Serializable]
public class healthMetalScanner : MonoBehaviour {
	public float health = 100;
	public float healthMax = 100;
	public int room = 0;
	
	public virtual void takeDamage (float damage) {
		health = health - damage;
		if (health <= 0)
			Destroy(gameObject);
	}
	
	public virtual void Main () {
	}
}
