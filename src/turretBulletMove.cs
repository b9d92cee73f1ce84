/*
 * Moves a projectile two units along its forward direction each frame. On any collision it sends
 * takeDamage to a hit object that has a rigidbody, spawns an explosion that lasts one second, and
 * destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class turretBulletMove : MonoBehaviour {
	public GameObject explosion;
	public int damage;
	
	public virtual void Update () {
		transform.position = transform.position + transform.forward * 2; 
	}
	
	public virtual void OnCollisionEnter (Collision col) {
		if (col.rigidbody) { 
			col.gameObject.transform.SendMessage("takeDamage", damage, SendMessageOptions.DontRequireReceiver);
		}
		GameObject g1 = Instantiate(explosion, transform.position, transform.rotation) as GameObject;
		Destroy(g1,1);
		Destroy(this.gameObject);
	}
	
	public virtual void Main () {
	}
}
