/*
 * Runs a powered gun turret that fires straight bullets at the nearest enemy. Update fires only
 * while a power source is within 50 units, as reported by isCloseSPS. ShootClosestEnemies stores
 * the closest "enemy"-tagged position in pos and calls Fire. Fire checks turretDistance, turns the
 * parent toward pos, and spawns a bulletGreen once per fireRate seconds, handing it damage.
 */
using UnityEngine;
using System.Collections.Generic;


public class turret1BulletCreateRotate : MonoBehaviour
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
	
	public turret1BulletCreateRotate (){
		damage = 8;
		level = 1;
	}
	public virtual void Start (){
		SPS = GameObject.FindGameObjectWithTag("powerSource");
	}
	public virtual void Update ()
	{
		powerOn = ((powerOnOff) SPS.GetComponent(typeof(powerOnOff))).isCloseSPS(this.transform.position);
		
		if(powerOn == true)
		ShootClosestEnemies();
	}
	
	public virtual void ShootClosestEnemies ( ){
		
		GameObject[] targets = GameObject.FindGameObjectsWithTag("enemy");
		List<GameObject> enemies = new List<GameObject>(targets);
		enemies.Sort(ByDistance);
		// With no enemies, Fire is skipped and pos keeps its last value.
		if(enemies.Count != 0)
		{
			pos = enemies[0].gameObject.transform.position;
			
			Fire();
		}
	}
	
	public virtual void Fire (){
		distance = Vector3.Distance(pos, this.transform.position);
		if(distance < turretDistance){
		this.transform.parent.gameObject.transform.LookAt(pos);
		
		// Clears the x component of the quaternion LookAt produced; this is a quaternion
		// component, not an Euler angle.
		var r = this.transform.parent.gameObject.transform.rotation;
		r.x = 0;
		this.transform.parent.gameObject.transform.rotation = r;
		
		if(Time.time > fireRate + lastShot)
		{
			// The bullet takes this object's rotation, which follows the turned parent.
			GameObject thing = (GameObject) Instantiate(bulletGreen, this.transform.position, this.transform.rotation);
			turretBulletMove t = (turretBulletMove) thing.GetComponent(typeof(turretBulletMove));
			t.damage = damage;
			// Each bullet is removed after 1 second whether or not it hits.
			Destroy(thing, 1);
			lastShot = Time.time;
		}
		}
	}
	
	public virtual int ByDistance ( GameObject a , GameObject b  ){
		float distanceToA = Vector3.Distance(this.transform.position, a.transform.position);
		float distanceToB = Vector3.Distance(this.transform.position, b.transform.position);
		return distanceToA.CompareTo(distanceToB);
	}
}
