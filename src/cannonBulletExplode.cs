using UnityEngine;

[System.Serializable]
public class cannonBulletExplode : MonoBehaviour {
	public GameObject explosion;
	public int damage = 20;
	public int radius = 5;
	
	public virtual void OnCollisionEnter (Collision col) {
		// Bullets and the cannon itself do not set off the blast; a collider with no rigidbody (the
		// ground) does.
		if (col != null && (!col.rigidbody || (col.rigidbody.tag != "bullet" && col.rigidbody.name != "Cannon"))) {
			GameObject[] g1 = GameObject.FindGameObjectsWithTag("enemy");
			for (var i = 0; i < g1.Length; i++) {
				float distance = Vector3.Distance(g1[i].gameObject.transform.position, transform.position);
				// Every enemy within radius takes the full damage, with no falloff over distance.
				if (distance <= radius) {
					g1[i].gameObject.transform.SendMessage("takeDamage", damage, SendMessageOptions.DontRequireReceiver);
				}
			}
			GameObject g2 = Instantiate(explosion, transform.position, transform.rotation) as GameObject;
			// The explosion effect is removed after 1 second.
			Destroy(g2,1);
			Destroy(this.gameObject);
		}
	}
	
	public virtual void Main () {
	}
}
