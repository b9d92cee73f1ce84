/*
 * Drives a ranged enemy. Each frame ShootClosestObject chooses an aim point pos and calls Fire,
 * which turns toward it and then shoots or closes in. Towers and the Player are preferred when one
 * is within turretDistance and the enemy has been damaged. Otherwise the nearest powerSource, wall
 * or building is used, or the Player when none exist. The health values come from an enemyDestroy
 * component on this object or a child, so one must be present.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class shootingEnemy : MonoBehaviour
{
	public GameObject laser;
	public float fireRate;
	public int turretDistance;
	
	public int damage = 10;
	
	private float lastShot;
	
	private float distance;
	
	private Vector3 pos;
	
	public virtual void Update()
	{
		ShootClosestObject();
	}
	
	public virtual void Fire()
	{
		
		// pos is flattened to this enemy's height, so LookAt turns it only about the vertical axis
		// and the distance is horizontal.
		pos.y = transform.position.y;
		
		distance = Vector3.Distance(pos,transform.position);
		
		transform.LookAt(pos);
		
		// A shot needs the target closer than turretDistance and more than fireRate seconds since
		// the last shot. A target in range during the cooldown leaves the enemy idle, and only a
		// target beyond range makes it move.
		if(!(distance >= turretDistance) && !(Time.time <= fireRate+lastShot))
		{
			GameObject go = (GameObject)Instantiate(laser, transform.position, transform.rotation);
			
			shootingEnemyBullet shot = (shootingEnemyBullet)go.GetComponent(typeof(shootingEnemyBullet)); 
			// The shot carries this enemy's damage and is removed after one second if it has not
			// hit anything.
			shot.damage = damage;
			
			Destroy(go,1);
			lastShot = Time.time;
		}
		else if(!(distance <= turretDistance))
			move();
	}
	
	public virtual void ShootClosestObject()
	{
		GameObject[] towers = GameObject.FindGameObjectsWithTag("tower");
		towers = (GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), towers, GameObject.FindGameObjectsWithTag("Player"));
		
		
		GameObject[] structures = GameObject.FindGameObjectsWithTag("powerSource");
		structures = (GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), structures, GameObject.FindGameObjectsWithTag("wall"));
		structures = (GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), structures, GameObject.FindGameObjectsWithTag("building"));
		
		List<GameObject> towerList = new List<GameObject>(towers);
		List<GameObject> structureList = new List<GameObject>(structures);
		bool breaking = false;
		
		enemyDestroy enD = (enemyDestroy)gameObject.GetComponentInChildren(typeof(enemyDestroy));
		
		towerList.Sort(ByDistance);
		for(int i = 0; i < towerList.Count; i++)
    	{
			distance = Vector3.Distance(towerList[i].gameObject.transform.position,transform.position);
			
			// health50*2 is close to the starting health (10 gives 5, then 10), so towers are
			// chosen only after the enemy has lost health; the list is sorted, so the first tower
			// in range is the nearest.
			if(!(distance >= turretDistance) && enD.health < enD.health50*2)
    		{
				pos = towerList[i].gameObject.transform.position;
				breaking = true;
				break;
    		}
    	}
		
		if(!breaking)
		{		
			structureList.Sort(ByDistance);
			
			if(structureList.Count != 0)		
				pos = structureList[0].gameObject.transform.position;
			else
				pos = GameObject.FindGameObjectWithTag("Player").transform.position;
		}
		
		Fire();
	}
	
	public virtual int ByDistance(GameObject first, GameObject second )
	{
		float distanceA = Vector3.Distance(transform.position,first.transform.position);
	
		float distanceB = Vector3.Distance(transform.position,second.transform.position);
	
		return distanceA.CompareTo (distanceB);
	} 
	
	public virtual void move()
	{
		// A steady force of 10 along the facing, applied each frame the target is out of range.
		rigidbody.AddForce(transform.forward*10);
	}
	
	public virtual void Main()
	{
	}
}
