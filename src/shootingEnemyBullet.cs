/*
 * Moves a shot two units forward every frame. When it hits something with a rigidbody, it sends
 * takeDamage to the first health, healthPlayer or healthMetalScanner component found there and
 * destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class shootingEnemyBullet : MonoBehaviour
{
	public int damage;
	
	public virtual void Update()
	{
		transform.position = transform.position+transform.forward*2;
	}
	
	public virtual void OnCollisionEnter( Collision col )
	{
		// Hits on objects without a rigidbody leave the shot flying on.
		if (col.rigidbody)
		{
			if(col.gameObject.GetComponentInChildren(typeof(health)))
				col.gameObject.GetComponentInChildren(typeof(health)).transform.SendMessage("takeDamage",damage,SendMessageOptions.DontRequireReceiver); 
			else if(col.gameObject.GetComponentInChildren(typeof(healthPlayer)))
				col.gameObject.GetComponentInChildren(typeof(healthPlayer)).transform.SendMessage("takeDamage",damage,SendMessageOptions.DontRequireReceiver);
			else if(col.gameObject.GetComponentInChildren(typeof(healthMetalScanner)))
				col.gameObject.GetComponentInChildren(typeof(healthMetalScanner)).transform.SendMessage("takeDamage",damage,SendMessageOptions.DontRequireReceiver);

			Destroy(gameObject);
		}	

	}
	
	public virtual void Main()
	{
	}
}
