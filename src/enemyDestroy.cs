/*
 * Tracks an enemy's health and shows its damage in stages. takeDamage lowers health and plays a
 * hit sound. Each frame, Update compares health against thresholds that Start fixes at three
 * quarters, half and a quarter of the starting value. Crossing a threshold switches which of four
 * child models is active and spawns a pair of wing pieces; reaching zero spawns a final pair and
 * destroys the enemy.
 */
using System;
using UnityEngine;

[Serializable]
public class enemyDestroy : MonoBehaviour
{
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	
	
	public GameObject wing2a;
	public GameObject wing2b;
	
	public GameObject wing3a;
	public GameObject wing3b;
	
	public GameObject wing4a;
	public GameObject wing4b;
	
	public GameObject wing5a;
	public GameObject wing5b;
	
	public int health;
	
	public int health75;
	public int health50;
	public int health25;
	public int health0 = 0;
	
	public AudioClip impact;
	public AudioClip blast;
	
	public virtual void Start()
	{
		// Integer division: health 10 gives thresholds 6, 5 and 2.
		health75 = health/4*3;
		health50 = health/2;
		health25 = health/4;
		health0 = 0;
	}
	
	public virtual void takeDamage(float damage)
	{
		// The result is truncated toward zero: health 10 hit for 2.5 becomes 7.
		health = (int)(health - damage);
		audio.PlayOneShot(impact);
	}
	
	/// <summary>
	/// Each flag lets its stage run once; the last is never cleared because that stage destroys the
	/// object.
	/// </summary>
	public bool on1 = true;
	public bool on2 = true;
	public bool on3 = true;
	public bool on4 = true;
	
	public virtual void Update()
	{
		// The checks are independent and run in order, so one hit that drops health past several
		// thresholds runs every stage in the same frame, ending on the last model and spawning
		// every wing pair.
		if(health <= health75 && on1)
		{
			on1 =false;
			
			enemy1.SetActive(false);
			enemy2.SetActive(true);
			enemy3.SetActive(false);
			enemy4.SetActive(false);
			
			Instantiate(wing2a, transform.position, transform.rotation);
			Instantiate(wing2b, transform.position, transform.rotation);
		}
	
		if(health <= health50 && on2)
		{
			on2 = false;
			
			enemy1.SetActive(false);
			enemy2.SetActive(false);
			enemy3.SetActive(true);
			enemy4.SetActive(false);
				
			Instantiate(wing3a, transform.position, transform.rotation);
			Instantiate(wing3b, transform.position, transform.rotation);
		}
		
		if(health <= health25 && on3)
		{
			on3 = false;
			
			enemy1.SetActive(false);
			enemy2.SetActive(false);
			enemy3.SetActive(false);
			enemy4.SetActive(true);
			
			Instantiate(wing4a, transform.position, transform.rotation);
			Instantiate(wing4b, transform.position, transform.rotation);
		}
		
		if(health <= health0 && on4 )
		{
			Instantiate(wing5a, transform.position, transform.rotation);
			Instantiate(wing5b, transform.position, transform.rotation);
			
			Destroy(gameObject);
		}
	}
	
	public virtual void Main()
	{
		// Looks up the four model variants by name under the enemyRotation child and shows only
		// the undamaged one; Update switches between these references when thresholds are crossed.
		enemy1 = transform.FindChild("enemyRotation").gameObject.transform.FindChild("enemy1").gameObject;
		enemy2 =transform.FindChild("enemyRotation").gameObject.transform.FindChild("enemy2").gameObject;
		enemy3 = transform.FindChild("enemyRotation").gameObject.transform.FindChild("enemy3").gameObject;
		enemy4 = transform.FindChild("enemyRotation").gameObject.transform.FindChild("enemy4").gameObject;
		
		enemy1.SetActive(true);
		enemy2.SetActive(false);
		enemy3.SetActive(false);
		enemy4.SetActive(false);
	}
}
