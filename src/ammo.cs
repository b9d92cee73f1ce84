/*
 * Sets up the weapon menu scene. It picks the projectile prefab from the saved weapon type and
 * spawns five copies of the gun. The first weapon+1 guns are turned to their saved yaw angles.
 * Every fireRate frames those same guns each fire one projectile. Buttons switch the projectile
 * and its frame interval and save both to PlayerPrefs, or load the game or customize scenes.
 */
using UnityEngine;

[System.Serializable]
public class ammo : MonoBehaviour {
	public int count = 0; //counts frames since last bullet was shot.
	public GameObject bullet;
	public GameObject bulletSmall;
	public GameObject bulletMedium;
	public GameObject bulletBig;
	public GameObject rocket;
	public GameObject lazer;
	public GameObject gun;
	public int weapon;
	public int weaponSelected;
	public int weaponType; //what weapon you have selected, small bullet, big bullet or rocket etc.
	public int fireRate = 30; //this is changed by weapon. Bigger bullet -> slower shoot speed.
	public GUITexture pistal;
	public GUITexture winchester;
	public GUITexture machineGun;
	public AudioClip gunShoot;
	public int[] bulletRotation;
	public GameObject bullet0;
	public GameObject[] g1;
	
	public virtual void Start () {
		weaponType = PlayerPrefs.GetInt("weaponType");
		
		// A fresh install reads 0 and gets the small bullet. Any other unmatched value leaves
		// bullet as it was set in the Inspector.
		switch (weaponType) {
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
		
		// There are always five slots, so weapon must stay between 0 and 4; the loops below index
		// up to weapon inclusive.
		g1 = new GameObject[5];
		bulletRotation = new int[5];
		
		g1[0] = Instantiate(gun, gun.transform.position, gun.transform.rotation) as GameObject;
		g1[1] = Instantiate(gun, gun.transform.position, gun.transform.rotation) as GameObject;
		g1[2] = Instantiate(gun, gun.transform.position, gun.transform.rotation) as GameObject;
		g1[3] = Instantiate(gun, gun.transform.position, gun.transform.rotation) as GameObject;
		g1[4] = Instantiate(gun, gun.transform.position, gun.transform.rotation) as GameObject;
		
		// On the first run the Inspector values are written out so that later runs read them back.
		// Keys b0 to b4 hold each gun's yaw in degrees, and all of them start at 0 here.
		if (PlayerPrefs.GetInt("firstTime2") != 0) {
			weapon = PlayerPrefs.GetInt("weapon");
			bulletRotation[0] = PlayerPrefs.GetInt("b" + 0);
			bulletRotation[1] = PlayerPrefs.GetInt("b" + 1);
			bulletRotation[2] = PlayerPrefs.GetInt("b" + 2);
			bulletRotation[3] = PlayerPrefs.GetInt("b" + 3);
			bulletRotation[4] = PlayerPrefs.GetInt("b" + 4);
			fireRate = PlayerPrefs.GetInt ("fireRate");
		} else {
			PlayerPrefs.SetInt("firstTime2", 1);
			PlayerPrefs.SetInt("weapon", weapon);
			PlayerPrefs.SetInt("b0", bulletRotation[0]);
			PlayerPrefs.SetInt("b1", 0);
			PlayerPrefs.SetInt("b2", 0);
			PlayerPrefs.SetInt("b3", 0);
			PlayerPrefs.SetInt("b4", 0);
			PlayerPrefs.SetInt ("fireRate", fireRate);
		}
		
		// Only the y Euler angle is replaced, so the prefab's pitch and roll are kept. For
		// example, weapon 2 turns guns 0, 1 and 2 and leaves 3 and 4 as spawned.
		for(int i = 0; i <= weapon; i++) {
			int current = bulletRotation[i];
			Quaternion rotation = g1[i].transform.rotation;
			Vector3 currentE = rotation.eulerAngles;
			currentE.y = current;
			rotation.eulerAngles = currentE;
			g1[i].transform.rotation = rotation;
		}
	}
	
	public virtual void OnGUI () {
		GUI.skin.label.fontSize = 20;
		if (GUI.Button(new Rect((Screen.width * 0.77f), (Screen.height * 0.85f), (Screen.width * 0.2f), (Screen.height * 0.1f)),"Start")) { 
			Application.LoadLevel("game");
		}
		if (GUI.Button(new Rect((Screen.width * 0.03f), (Screen.height * 0.85f), (Screen.width * 0.2f), (Screen.height * 0.1f)),"Customize")) { 
			Application.LoadLevel("customize");
		}
		// Each choice pairs a projectile with a frame gap (20, 40, 70, 80 or 30) and saves both,
		// so Start restores the same pair on the next run.
		if (GUI.Button(new Rect((Screen.width * 0.03f), (Screen.height * 0.05f), (Screen.width * 0.2f), (Screen.height * 0.1f)),"Small bullet")) {
			fireRate = 20; 
			bullet = bulletSmall;
			PlayerPrefs.SetInt("weaponType", 0);
			PlayerPrefs.SetInt("fireRate", fireRate);
		}
		if (GUI.Button(new Rect((Screen.width * 0.03f), (Screen.height * 0.17f), (Screen.width * 0.2f), (Screen.height * 0.1f)),"Medium bullet")) {
			fireRate = 40; 
			bullet = bulletMedium;
			PlayerPrefs.SetInt("weaponType", 1);
			PlayerPrefs.SetInt("fireRate", fireRate);
		}
		if (GUI.Button(new Rect((Screen.width * 0.03f), (Screen.height * 0.3f), (Screen.width * 0.2f), (Screen.height * 0.1f)),"Big bullet")) {
			fireRate = 70; 
			bullet = bulletBig;
			PlayerPrefs.SetInt("weaponType", 2);
			PlayerPrefs.SetInt("fireRate", fireRate);
		}
		if (GUI.Button(new Rect((Screen.width * 0.03f), (Screen.height * 0.43f), (Screen.width * 0.2f), (Screen.height * 0.1f)),"Rocket")) {
			fireRate = 80; 
			bullet = rocket;
			PlayerPrefs.SetInt("weaponType", 3);
			PlayerPrefs.SetInt("fireRate", fireRate);
		}
		if (GUI.Button(new Rect((Screen.width * 0.03f), (Screen.height * 0.56f), (Screen.width * 0.2f), (Screen.height * 0.1f)),"Lazer")) {
			fireRate = 30; 
			bullet = lazer;
			PlayerPrefs.SetInt("weaponType", 4);
			PlayerPrefs.SetInt("fireRate", fireRate);
		}
	}
	
	public virtual void Update () {
		// count rises once per frame, so a volley needs fireRate+1 frames after the last one. At
		// fireRate 20 and 60 fps that is about three volleys per second.
		if (count > fireRate) {
			count = 0;
			for (int i = 0; i <= weapon; i++) {
				// Each active gun spawns one projectile at its own position and rotation; bullet0
				// keeps only the last one spawned.
				bullet0 = Instantiate(bullet, g1[i].transform.position, g1[i].transform.rotation) as GameObject;
			}
			// One sound plays per volley, however many guns fire.
			audio.PlayOneShot(gunShoot);
		}
		count++;
	}
	
	public virtual void Main () {
	}
}
