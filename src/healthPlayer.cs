using UnityEngine;

/// <summary>
/// Takes the damage dealt to the player off the health that printToScreen on "map" shows.
/// </summary>
[System.Serializable]
public class healthPlayer : MonoBehaviour {
	public printToScreen printTo;
	public GameObject map;
	
	public virtual void Start () {
		map = GameObject.Find("map");
		printTo = (printToScreen) map.GetComponent(typeof(printToScreen));
	}
	
	public virtual void takeDamage (float damage) {
		printTo.health = (int)(printTo.health - damage);
	}
	
	public virtual void Main () {
	}
}
