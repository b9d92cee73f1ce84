/*
 * Sets up the gun layout before a level. Start picks the bullet prefab from the saved weaponType
 * and clones the gun five times. It then restores the gun count, per-gun yaw angles and fire rate
 * from PlayerPrefs, or saves them there on the first run. OnGUI adds, removes, selects and turns
 * guns, saving each change at once. Update fires a volley from each active gun, indices 0 to
 * weapon, and tints the selected gun's bullets grey.
 */
using System;
using UnityEngine;

[Serializable]
public class customize : MonoBehaviour
{
	public int count;
	public int fireRate= 30;
	public GameObject bullet0;
	public GameObject gun;
	
	public GameObject bulletSmall;
	public GameObject bulletMedium;
	public GameObject bulletBig;
	public GameObject rocket;
	public GameObject lazer;
	
	public int weapon; 
	public int weaponSelected;
	public GUITexture pistal;
 	public GUITexture winchester;
 	
 	public GUITexture machineGun;
	
	public AudioClip gunShoot;
	
	public int[] bulletRotation;
	
	public int weaponType;
	public GameObject bullet;
	
	public GameObject[] g1;
	
	public virtual void Start()
	{
		// Values outside 0 to 4 match no case and leave bullet as it already was.
		weaponType = PlayerPrefs.GetInt("weaponType");
		switch (weaponType) 
		{
			case 0:
				bullet = bulletSmall;
				break;
			
			case 1:
				bullet = bulletMedium;
				break;
			
			case 2:
				bullet = bulletBig;
				break;
			
			case 3:
				bullet = rocket;
				break;
			
			case 4:
				bullet = lazer;
				break;
		}

		// All five guns are cloned at the prototype's pose, but only indices 0 to weapon are
		// treated as active by the loops here and in Update.
		g1 = new GameObject[5];
		bulletRotation = new int[5];
		
		g1[0] = (GameObject)Instantiate(gun, gun.transform.position, gun.transform.rotation);
		g1[1] = (GameObject)Instantiate(gun, gun.transform.position, gun.transform.rotation);
		g1[2] = (GameObject)Instantiate(gun, gun.transform.position, gun.transform.rotation);
		g1[3] = (GameObject)Instantiate(gun, gun.transform.position, gun.transform.rotation);
		g1[4] = (GameObject)Instantiate(gun, gun.transform.position, gun.transform.rotation);
		
		// firstTime2 is 0 until the else branch has run once, so the first visit saves the
		// inspector values as defaults and later visits load them.
		if(PlayerPrefs.GetInt("firstTime2") != 0)
		{
			weapon = PlayerPrefs.GetInt("weapon");
			bulletRotation[0] = PlayerPrefs.GetInt("b" + 0 );
			bulletRotation[1] = PlayerPrefs.GetInt("b" + 1 );
			bulletRotation[2] = PlayerPrefs.GetInt("b" + 2 );
			bulletRotation[3] = PlayerPrefs.GetInt("b" + 3 );
			bulletRotation[4] = PlayerPrefs.GetInt("b" + 4 );
			fireRate = PlayerPrefs.GetInt("fireRate");
		}
		else
		{
			PlayerPrefs.SetInt("firstTime2",1);
			PlayerPrefs.SetInt("weapon",weapon);
			
			PlayerPrefs.SetInt("b" + 0 , bulletRotation[0]);
			PlayerPrefs.SetInt("b" + 1 , 0);
			PlayerPrefs.SetInt("b" + 2 , 0);
			PlayerPrefs.SetInt("b" + 3 , 0);
			PlayerPrefs.SetInt("b" + 4 , 0);
			
			PlayerPrefs.SetInt("fireRate",fireRate);
		}
		
		for(int i = 0;i <= weapon;i++)
		{
			int y = bulletRotation[i];
			Quaternion t = g1[i].transform.rotation;
			Vector3 r = t.eulerAngles;
			r.y = y;
			t.eulerAngles = r;
			g1[i].transform.rotation = t;
		}
	}
	
	public virtual void OnGUI()
	{ 
		GUI.skin.label.fontSize = 20;

		if(GUI.Button(new Rect(Screen.width*0.77f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.1f),"Start"))
			Application.LoadLevel("level"+PlayerPrefs.GetInt("selectedLevel"));
		
		if(GUI.Button(new Rect(Screen.width*0.03f,Screen.height*0.85f,Screen.width*0.2f,Screen.height*0.1f),"Ammo"))
			Application.LoadLevel("Ammo");
		
			// The bound is tested before stepping, so from 0 the angle reaches 50 after ten clicks
			// and then stops; Left mirrors this down to -50.
			if(GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.85f,Screen.width*0.15f,Screen.height*0.1f),"Right") && bulletRotation[weaponSelected] < 50)
			{
				bulletRotation[weaponSelected]  = bulletRotation[weaponSelected] +5;
				int y = bulletRotation[weaponSelected];
					Quaternion t = g1[weaponSelected].transform.rotation;
					Vector3 r = t.eulerAngles;
					r.y = y;
					t.eulerAngles = r;
					g1[weaponSelected].transform.rotation = t;
					
				PlayerPrefs.SetInt("b" + weaponSelected,bulletRotation[weaponSelected]);
			}
			if(GUI.Button(new Rect(Screen.width*0.25f,Screen.height*0.85f,Screen.width*0.15f,Screen.height*0.1f),"Left") && bulletRotation[weaponSelected] > -50)
			{
				bulletRotation[weaponSelected]  = bulletRotation[weaponSelected] -5;
					int y = bulletRotation[weaponSelected];
					Quaternion t = g1[weaponSelected].transform.rotation;
					Vector3 r = t.eulerAngles;
					r.y = y;
					t.eulerAngles = r;
					g1[weaponSelected].transform.rotation = t;
					
				PlayerPrefs.SetInt("b" + weaponSelected,bulletRotation[weaponSelected]);
			}
			
			// weapon is the highest active index, capped at 4 because g1 and bulletRotation hold
			// five entries; the new gun becomes the selection.
			if(GUI.Button(new Rect(Screen.width*0.03f,Screen.height*0.05f,Screen.width*0.1f,Screen.height*0.1f),"Add") && weapon <4)
			{
				weapon ++;
				weaponSelected = weapon;
					Destroy(g1[weapon]);
					g1[weapon] = (GameObject)Instantiate(gun, gun.transform.position, gun.transform.rotation);
					
					PlayerPrefs.SetInt("weapon",weapon);
				
			}
			
			if(GUI.Button(new Rect(Screen.width*0.15f,Screen.height*0.05f,Screen.width*0.15f,Screen.height*0.1f),"Remove") && weapon>0)
			{
				// The removed gun's saved angle is reset to 0, so adding it back starts it
				// straight; the button stops at one gun.
				Destroy(g1[weapon]);
				PlayerPrefs.SetInt("b" + weapon,0);
				bulletRotation[weapon] = 0;
				weapon--;
				weaponSelected = weapon;
					
					PlayerPrefs.SetInt("weapon",weapon);
				
			}
			
			// Buttons are numbered from 1 but select index i-1; with weapon 2 this draws Weapon 1
			// to Weapon 3, each 0.13 screen heights lower.
			for(int i = 1;i <= weapon+1;i++)
			{
				if(GUI.Button(new Rect(Screen.width*0.03f,Screen.height*0.06f + Screen.height*0.13f*i,Screen.width*0.2f,Screen.height*0.1f),"Weapon " + i + " " + bulletRotation[i-1]))
				{
					weaponSelected  = i-1;
				}
			}
	}
	
	public virtual void Update()
	{
		// count advances once per frame; with fireRate 30 a volley fires when count reaches 31,
		// then count restarts at 1, so volleys are 31 frames apart.
		if(count > fireRate)
		{
			count=0;
			for(int i = 0;i <= weapon;i++)
			{
				bullet0 = (GameObject)Instantiate(bullet, g1[i].transform.position, g1[i].transform.rotation);
				if (i == weaponSelected)
					bullet0.renderer.material.color = Color.grey;
			}
			this.audio.PlayOneShot(gunShoot);
		}
		count++;
	}
	
	public virtual void Main()
	{
	}
}
