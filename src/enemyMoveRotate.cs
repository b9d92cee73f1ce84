/*
 * Moves a melee enemy toward its nearest target and spins its visible body. Each frame Update pins
 * the enemy to y 0 and lets ClosestTarget choose the nearest powerSource, wall or building, or the
 * Player when none exist. It then turns to face the target and pushes velocity forward while
 * attacking or backward after a collision. OnCollisionEnter damages what it hits and switches to
 * retreat, and the enemy attacks again once it is more than 15 units from its target.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class enemyMoveRotate : MonoBehaviour
{
	public GameObject enemyRotation;
	
	public bool atack = true;
	
	public int damage;
	
	public Vector3 target;
	
	public int rotation = 1;
	
	public virtual void Update()
	{
		
		Vector3 position = transform.position;
		position.y = 0;
		transform.position = position;

		ClosestTarget();
		// The rest of Update needs the enemyRotation child, which Main finds by name; Unity's bool
		// test is false when it is unset or destroyed.
		if(enemyRotation)
		{
			float distance = Vector3.Distance(transform.position,target);
			
			if(distance > 15)
				atack = true;
			
			transform.LookAt(target);
			
			// Half a unit per second is added to velocity along the facing each frame, so speed
			// builds for as long as one branch holds.
			if(atack)
				rigidbody.velocity = rigidbody.velocity + transform.forward/2;
			else
				rigidbody.velocity = rigidbody.velocity - transform.forward/2;
					
			// Only x and z follow the enemy, so the spinning child keeps its own height; it turns
			// 20 degrees per frame times rotation.
			Vector3 position3 = enemyRotation.transform.position;
			position3.x = transform.position.x;
			enemyRotation.transform.position = position3;
		
			Vector3 position5 = enemyRotation.transform.position;
			position5.z = transform.position.z;
			enemyRotation.transform.position = position5;
				
			enemyRotation.transform.Rotate(0,rotation*20,0);
		}
		
		
	}
	
	public virtual void OnCollisionEnter(Collision col)
	{
		if(col.rigidbody && col.rigidbody.name != "map")
		{
			// Only the first of the three health component types found, checked in this order,
			// receives the damage.
			if(col.gameObject.GetComponentInChildren(typeof(health)))
				col.gameObject.GetComponentInChildren(typeof(health)).transform.SendMessage("takeDamage",damage,SendMessageOptions.DontRequireReceiver);
			else if(col.gameObject.GetComponentInChildren(typeof(healthPlayer)))
				col.gameObject.GetComponentInChildren(typeof(healthPlayer)).transform.SendMessage("takeDamage",damage,SendMessageOptions.DontRequireReceiver);
			else if(col.gameObject.GetComponentInChildren(typeof(healthMetalScanner)))
				col.gameObject.GetComponentInChildren(typeof(healthMetalScanner)).transform.SendMessage("takeDamage",damage,SendMessageOptions.DontRequireReceiver);
			
			// Bumping into a bullet-tagged object still deals damage but does not make the enemy
			// back off.
			if(col.transform.tag != "bullet")
				atack = false;
		}
	}
	
	public virtual void ClosestTarget()
	{
		
			GameObject[] structures = GameObject.FindGameObjectsWithTag("powerSource");
			structures = (GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), structures, GameObject.FindGameObjectsWithTag("wall"));
			structures = (GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), structures, GameObject.FindGameObjectsWithTag("building"));
		
			List<GameObject> targets = new List<GameObject>(structures);
			targets.Sort(ByDistance);
			
			if(targets.Count != 0)			
				target = targets[0].gameObject.transform.position;
			else
				target = GameObject.FindGameObjectWithTag("Player").transform.position;
	}

	
	/// <summary>
	/// Comparer for List.Sort that orders by distance from this enemy, nearest first, so index 0 is
	/// the closest target.
	/// </summary>
	public virtual int ByDistance(GameObject first, GameObject second )
	{
		float distanceA = Vector3.Distance(transform.position,first.transform.position);
	
		float distanceB = Vector3.Distance(transform.position,second.transform.position);
	
		return distanceA.CompareTo (distanceB);
	} 
	
	public virtual void Main()
{
		enemyRotation = transform.FindChild("enemyRotation").gameObject;
	}
}
