/*
 * Same powered nearest-enemy targeting as turret1, with a default damage of 1. Fire aims two
 * parent levels instead of one: both the grandparent and the parent look at the target after its
 * height is forced to -2.
 */
using UnityEngine;
using System.Collections.Generic;


public class turret2BulletCreateRotate : MonoBehaviour
{
	
	public GameObject bulletGreen;
	public GameObject SPS;
	public bool powerOn;
	public float fireRate;
	public int turretDistance;
	public int damage;
	public int level;
	private float lastShot;
	private float distance;
	private Vector3 pos;
	
	public turret2BulletCreateRotate (){
		damage = 1;
		level = 1;
	}
	
	public virtual void Start (){
		SPS = GameObject.FindGameObjectWithTag("powerSource");
	}
	
	public virtual void Update (){
		powerOn = ((powerOnOff) SPS.GetComponent(typeof(powerOnOff))).isCloseSPS(this.transform.position);
		
		if(powerOn == true)
		ShootClosestEnemies();
	}
	
	public virtual void Fire (){
		
		distance = Vector3.Distance(pos, this.transform.position);
		if(distance < turretDistance){
		// The height is replaced after the range check, so range uses the enemy's real position.
		// ShootClosestEnemies overwrites pos before every Fire call, so the change does not carry
		// over.
		pos.y = -2;
		
		// Turns the grandparent first, then the parent, so both end up facing the lowered point.
		this.transform.parent.parent.gameObject.transform.LookAt(pos);
		this.transform.parent.gameObject.transform.LookAt(pos);
		
		if(Time.time > fireRate + lastShot)
		{
			GameObject thing = (GameObject) Instantiate(bulletGreen, this.transform.position, this.transform.rotation);
			turretBulletMove t = (turretBulletMove) thing.GetComponent(typeof(turretBulletMove));
			t.damage = damage;
			// Each bullet is removed after 1 second.
			Destroy(thing, 1);
			lastShot = Time.time;
		}
		}
	}
	
	public virtual void ShootClosestEnemies ( ){
		
		GameObject[] targets = GameObject.FindGameObjectsWithTag("enemy");
		List<GameObject> enemies = new List<GameObject>(targets);
		enemies.Sort(ByDistance);
		if(enemies.Count != 0)
		{
			pos = enemies[0].gameObject.transform.position;
			
			Fire();
		}
	}
	
	public virtual int ByDistance ( GameObject a , GameObject b  ){
		float distanceToA = Vector3.Distance(this.transform.position, a.transform.position);
		float distanceToB = Vector3.Distance(this.transform.position, b.transform.position);
		return distanceToA.CompareTo(distanceToB);
	}
}
