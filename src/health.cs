using UnityEngine;

/// <summary>
/// Health of a tower, wall, power source or building. The refunds divide h by healthMax, and
/// tower upgrades raise level from 1 to 3.
/// </summary>
[System.Serializable]
public class health : MonoBehaviour {
	public float h = 100;
	public float healthMax = 100;
	public int level = 1;
	
	public virtual void takeDamage (float damage) {
		h = h - damage;
		// The structure is gone once its health runs out.
		if (h <= 0)
			Destroy(gameObject);
	}
	
	public virtual void Main () {
	}
}
