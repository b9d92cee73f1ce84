/*
 * Runs a powered cannon turret that lobs a physics ball at an enemy. Each frame Update asks the
 * powerOnOff component on the first "powerSource"-tagged object whether any power source lies near
 * this turret, and only then calls ShootClosestEnemies. That method sorts all "enemy"-tagged
 * objects by distance, stores the nearest one farther than 20 units in pos, and calls Fire. Fire
 * checks turretDistance, turns the parent toward the target, and once per fireRate seconds spawns
 * a cannonball whose launch velocity comes from BallisticVel.
 */
using UnityEngine;
using System.Collections.Generic;


public class cannonBulletCreateRotate : MonoBehaviour
{
	public GameObject cannonball;
	/// <summary>
	/// Launch elevation in degrees; BallisticVel converts it to radians.
	/// </summary>
	public float shootAngle;
	public AudioClip shootSound;
	public GameObject SPS;
	public bool powerOn;
	public float fireRate;
	public int turretDistance;
	public int damage;
	public int radius;
	public int level;
	/// <summary>
	/// Time.time of the last shot; starting at 0, the first shot waits until Time.time exceeds
	/// fireRate.
	/// </summary>
	private float lastShot;
	private float distance;
	/// <summary>
	/// Target transform set by ShootClosestEnemies; Fire reads it, so Fire relies on that call
	/// running first.
	/// </summary>
	private Transform pos;
	
	public cannonBulletCreateRotate (){
		shootAngle = 10;
		damage = 20;
		radius = 5;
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
		distance = Vector3.Distance(pos.position, this.transform.position);
		if(distance < turretDistance){
			this.transform.parent.gameObject.transform.LookAt(pos);
			if(Time.time > fireRate + lastShot){
				GameObject bullets = (GameObject) Instantiate(cannonball, this.transform.position, Quaternion.identity);
				// With a rigidbody, the ball then flies on gravity alone and lands on the target.
				bullets.rigidbody.velocity = BallisticVel(pos, shootAngle);
				// Passes this turret's damage and radius to the ball's explode component.
				cannonBulletExplode bulletDamage = (cannonBulletExplode) bullets.GetComponent(typeof(cannonBulletExplode));
				bulletDamage.damage = damage;
				bulletDamage.radius = radius;
				Destroy(bullets, 5);
				audio.PlayOneShot(shootSound);
				lastShot = Time.time;
			}
		}
	}
	
	public virtual void ShootClosestEnemies ( ){
		
		GameObject[] targets = GameObject.FindGameObjectsWithTag("enemy");
		List<GameObject> enemies = new List<GameObject>(targets);
		enemies.Sort(ByDistance);
		float distance;
		for(int i = 0; i < enemies.Count; i++)
		{
			distance = Vector3.Distance(this.transform.position, enemies[i].gameObject.transform.position);
			
			// Enemies within 20 units are skipped, so the shot goes to the nearest enemy beyond
			// that range, not the nearest overall.
			if(distance > 20)
			{
				pos = enemies[i].gameObject.transform;
				Fire();
				break;
			}
		}
	}
	
	public virtual int ByDistance ( GameObject a , GameObject b  ){
		float distanceToA = Vector3.Distance(this.transform.position, a.transform.position);
		float distanceToB = Vector3.Distance(this.transform.position, b.transform.position);
		return distanceToA.CompareTo(distanceToB);
	}
	
	/// <summary>
	/// Solves for launch speed at a fixed angle. Example: angle 45 and target 10 units away at the
	/// same height give h=0, tan=1 and dir.y=10. With gravity 9.81, vel=sqrt(10*9.81/1)≈9.9 along a
	/// 45° upward direction.
	/// </summary>
	public virtual Vector3 BallisticVel ( Transform target , float angle  ){
		Vector3 dir = target.position - this.transform.position;
		float h = dir.y;
		dir.y = 0;
		float dist = dir.magnitude;
		float a = angle * Mathf.Deg2Rad;
		dir.y = dist * Mathf.Tan(a);
		// Corrects the range for the height difference h, so targets above or below still get the
		// matching speed.
		dist += h / Mathf.Tan(a);
		float vel = Mathf.Sqrt(dist * Physics.gravity.magnitude / Mathf.Sin(2 * a));
		return vel * dir.normalized;
	}
}
