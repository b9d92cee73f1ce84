/*
 * Shop screen for persistent stats. On first run, Start writes the inspector defaults for parts,
 * four stats and their prices to PlayerPrefs; otherwise it loads them from there. OnGUI draws the
 * stats plus buttons to start the game, reset, or buy upgrades. Each purchase subtracts the price
 * from parts, doubles that price, changes the stat, and saves all three keys together, so stored
 * values stay consistent.
 */
using UnityEngine;

[System.Serializable]
public class upgrade : MonoBehaviour
{
	public int damage         = 5;
	public int fireRate       = 40;
	public int health         = 100;
	public int magneticField  = 20;
	public int parts;
	public int damagePrice        = 100;
	public int fireRatePrice      = 100;
	public int healthPrice        = 100;
	public int magneticFieldPrice = 100;
	
	public void Start()
	{
		// GetInt returns 0 for a missing key, so a fresh install, or one after Reset, goes to the
		// else branch that seeds every key.
		if(PlayerPrefs.GetInt("firstTime") != 0) {
			parts 		 = PlayerPrefs.GetInt("parts");
			damage		 = PlayerPrefs.GetInt("damage");
			fireRate	 = PlayerPrefs.GetInt("fireRate");
			health		 = PlayerPrefs.GetInt("health");
			magneticField= PlayerPrefs.GetInt("magneticField");
			
			damagePrice		   = PlayerPrefs.GetInt("damagePrice");
			fireRatePrice	   = PlayerPrefs.GetInt("fireRatePrice");
			healthPrice		   = PlayerPrefs.GetInt("healthPrice");
			magneticFieldPrice = PlayerPrefs.GetInt("magneticFieldPrice");
		}
		else {
			PlayerPrefs.SetInt("firstTime", 1);
			PlayerPrefs.SetInt("parts",		parts);
			PlayerPrefs.SetInt("damage",	damage);
			PlayerPrefs.SetInt("fireRate",	fireRate);
			PlayerPrefs.SetInt("health",	health);
			PlayerPrefs.SetInt("magneticField", magneticField);
			
			PlayerPrefs.SetInt("damagePrice",		 damagePrice);
			PlayerPrefs.SetInt("fireRatePrice",		 fireRatePrice);
			PlayerPrefs.SetInt("healthPrice",		 healthPrice);
			PlayerPrefs.SetInt("magneticFieldPrice", magneticFieldPrice);
			
			PlayerPrefs.Save();
		}
	}
	
	public void OnGUI()
	{
		GUI.skin.label.fontSize = 20;
		
		// Upgrade rows start at 20% of screen height and step down 40 pixels each, with Start and
		// Reset at +190.
		if(GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height * 0.2f + 190, 80, 40),"Start")) {
			Application.LoadLevel("game");
		}
		
		if(GUI.Button(new Rect(Screen.width * 0.5f + 20, Screen.height * 0.2f + 190, 80, 40), "Reset")) {
			// DeleteAll removes firstTime as well, so the next Start of this component reseeds the
			// defaults.
			PlayerPrefs.DeleteAll();
			
			Application.LoadLevel(0);
		}
		
		if(GUI.Button(new Rect(Screen.width * 0.5f + 20, Screen.height * 0.2f, 150, 30), "Upgrade: " + damagePrice)) {
			// A purchase happens only when parts cover the price. For example, 150 parts buys a
			// 100-part damage upgrade, leaving 50 and raising the next price to 200.
			if((parts - damagePrice) >= 0) {
				parts -= damagePrice;
				
				damagePrice *= 2;
				damage += 1;
				
				PlayerPrefs.SetInt("parts", parts);
				PlayerPrefs.SetInt("damage", damage);
				PlayerPrefs.SetInt("damagePrice", damagePrice);
				PlayerPrefs.Save();
			}
		}
			
		if(GUI.Button(new Rect(Screen.width * 0.5f + 20, Screen.height * 0.2f + 40, 150, 30), "Upgrade: " + fireRatePrice)) {
			if((parts - fireRatePrice) >= 0) {
				parts -= fireRatePrice;
				
				fireRatePrice *= 2;
				// Fire rate falls by 3 per purchase (40, 37, 34 from the defaults) instead of
				// rising like the other stats.
				fireRate -= 3;
				
				PlayerPrefs.SetInt("parts", parts);
				PlayerPrefs.SetInt("fireRate", fireRate);
				PlayerPrefs.SetInt("fireRatePrice", fireRatePrice);
				PlayerPrefs.Save();
			}
		}
			
		if(GUI.Button(new Rect(Screen.width * 0.5f+20, Screen.height * 0.2f + 80, 150, 30), "Upgrade: " + healthPrice)) {
			if((parts - healthPrice) >= 0) { 
				parts -= healthPrice;
				
				healthPrice *= 2;
				health += 10;
				
				PlayerPrefs.SetInt("parts", parts);
				PlayerPrefs.SetInt("health", health);
				PlayerPrefs.SetInt("healthPrice", healthPrice);
				PlayerPrefs.Save();
			}
		}
			
		if(GUI.Button(new Rect(Screen.width * 0.5f + 20, Screen.height * 0.2f + 120, 150, 30), "Upgrade " + magneticFieldPrice)) {
			if((parts - magneticFieldPrice) >= 0) {
				parts -= magneticFieldPrice;
				
				magneticFieldPrice *= 2;
				magneticField += 2;
				
				PlayerPrefs.SetInt("parts", parts);
				PlayerPrefs.SetInt("magneticField", magneticField);
				PlayerPrefs.SetInt("magneticFieldPrice", magneticFieldPrice);
				PlayerPrefs.Save();
			}
		}
		
		GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.05f, 100, 30), "Stats");
		
		// Labels use the same vertical offsets as the buttons, so each stat lines up with its
		// upgrade button, with Parts 40 pixels above.
		GUI.Label(new Rect(Screen.width * 0.5f - 160, Screen.height * 0.2f - 40, 200, 30), "Parts: " + parts);
		GUI.Label(new Rect(Screen.width * 0.5f - 160, Screen.height * 0.2f,      200, 30), "Damage: " + damage);
		GUI.Label(new Rect(Screen.width * 0.5f - 160, Screen.height * 0.2f + 40, 200, 30), "Fire rate: " + fireRate);
		GUI.Label(new Rect(Screen.width * 0.5f - 160, Screen.height * 0.2f + 80, 200, 30), "Health: " + health);
		GUI.Label(new Rect(Screen.width * 0.5f - 160, Screen.height * 0.2f + 120,200, 30), "Magnetic field: " + magneticField);
	}
}
