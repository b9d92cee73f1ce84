/*
 * Lets the player build, move, sell and upgrade towers through on-screen buttons, acting on
 * whichever tower lies within 3 units of this object. Each frame, Update finds that tower and
 * drags it along while move mode is on, and OnGUI draws the buttons that act on it. Opening the
 * build panel closes the wall and building panels on the same object. Opening the panel or
 * entering move mode flips every power source through isPower. Prices are set in Start, so the GUI
 * needs Start to have run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class towerCreateEdit : MonoBehaviour {

	public GameObject turret;
	public GameObject turret2;
	public GameObject cannon;

	public bool power = true;
	public bool isButtonVisible;

	public bool near;
	public bool folow;

	private GameObject tower;

	public printToScreen printTo;
	public GameObject map;

	public int turret2Price ;
	public int turret1Price ;
	public int cannonPrice ;

	public Texture move ;
	public Texture sell ;
	public Texture upgrade ;
	public Texture turrets ;

	public Texture turretT ;
	public Texture turret2T ;
	public Texture cannonT ;

	/// <summary>
	/// Reset by upgradable() on every call, so it holds only the last answer given to the GUI.
	/// </summary>
	public bool upgradeble = true;	

	// Use this for initialization
	public virtual void  Start (){
		// Needs an object named "map" with a printToScreen component; its parts field is the
		// currency spent and refunded here.
		map = GameObject.Find("map");
		printTo = (printToScreen) map.GetComponent(typeof(printToScreen));
		turret2Price = 100;
		turret1Price = 150;
		cannonPrice = 200;
	}
	
	// Update is called once per frame
	public virtual void Update (){
		FindNearestTower();
		MoveTower();
	}

	public virtual void  OnGUI (){

		// Clears the button backgrounds so only the button textures show.
		GUI.backgroundColor = Color.clear;

		// Toggle button: a square 0.12 of screen height wide, centred at 95% of screen width and
		// placed at 55% of screen height.
		if (GUI.Button (new Rect(Screen.width * 0.95f - Screen.height * 0.12f/2 , Screen.height * 0.55f
		                         ,Screen.height * 0.12f ,Screen.height * 0.12f ) , turrets ) ){
			if (!isButtonVisible){
				isButtonVisible = true;	
				
				// Both lookups search this object and its children, so the sibling panels must be
				// on the same object or below it; this branch leaves only the tower panel open.
				buidingsCreateEdit tempB = (buidingsCreateEdit) gameObject.GetComponentInChildren(typeof(buidingsCreateEdit));
				wallCreateEdit tempW = (wallCreateEdit) gameObject.GetComponentInChildren(typeof(wallCreateEdit));
				
				tempB.isButtonVisible = false;
				tempW.isButtonVisible = false;
			}
			else
				isButtonVisible = false;
			
			// Power sources stay on while the panel is open, and power holds the opposite value.
			isPower(isButtonVisible);
		}
		
					
		if(isButtonVisible){
			// Build buttons form a row to the left of the toggle, each offset one more button
			// width: 0.18, 0.30 and 0.42 of height from 95% of width. The first one's right edge
			// (0.95w − 0.06h) meets the toggle's left edge.
			if (GUI.Button (new Rect(Screen.width * 0.95f - Screen.height * 0.18f, Screen.height * 0.55f        
			                         ,Screen.height * 0.12f ,Screen.height * 0.12f ) ,cannonT) ){				
				// A purchase happens only when parts covers the price; the new tower appears at
				// this object's position and rotation.
				if(printTo.parts >= cannonPrice){
					Instantiate(cannon, transform.position, transform.rotation);
					printTo.parts = printTo.parts - cannonPrice;
				}
			}
			
			if (GUI.Button (new Rect(Screen.width * 0.95f - Screen.height * 0.3f, Screen.height * 0.55f        
			                         ,Screen.height * 0.12f ,Screen.height * 0.12f ) , turretT) ){
				if(printTo.parts >= turret1Price){
					Instantiate(turret, transform.position, transform.rotation);
					printTo.parts = printTo.parts - turret1Price;
				}
			}
			
			if (GUI.Button (new Rect(Screen.width * 0.95f - Screen.height * 0.42f, Screen.height * 0.55f        
			                         ,Screen.height * 0.12f ,Screen.height * 0.12f ) , turret2T) ){
				if(printTo.parts >= turret2Price){
					Instantiate(turret2, transform.position, transform.rotation);
					printTo.parts = printTo.parts - turret2Price;
				}
			}
		}

		// Edit buttons sit in a column at 5% of width and act on the tower found this frame; sell
		// and upgrade are hidden while the tower is being moved.
		if (near){
			if (GUI.Button (new Rect(Screen.width * 0.05f - Screen.height * 0.12f/2 , Screen.height * 0.55f         
			                         ,Screen.height * 0.12f ,Screen.height * 0.12f ) , move) ){
				if (!folow)
					folow = true;
				else
					folow = false;
				isPower(folow);
			}
			if (!folow){
				if (GUI.Button (new Rect(Screen.width * 0.05f - Screen.height * 0.12f/2 , Screen.height * 0.44f
				                         ,Screen.height * 0.12f ,Screen.height * 0.12f ) , sell) )
					TowerSell();
				
				if (upgradable())
					if (GUI.Button (new Rect(Screen.width * 0.05f - Screen.height * 0.12f/2 , Screen.height * 0.33f
					                         ,Screen.height * 0.12f ,Screen.height * 0.12f ) , upgrade) )
						TowerUpgrade();
			}
		}
			
	}

	/// <summary>
	/// Sorting by distance puts the closest tower first, so the loop can stop at the first one
	/// under 3 units. When no tower is that close, near is false and tower keeps the last one
	/// found.
	/// </summary>
	public virtual void  FindNearestTower (){
		GameObject[] gos2 = GameObject.FindGameObjectsWithTag("tower");

		var mylist = new List<GameObject>(gos2);
		var dist  = 0.0f;
		near = false;
		
		mylist.Sort(ByDistance);
		for(int i = 0; i < mylist.Count; i++){

			dist = Vector3.Distance(transform.position, mylist[i].gameObject.transform.position);
			if (dist <3 ){				
				near = true;
				tower = mylist[i].gameObject;	
				break;
			}
			else
			{
				near = false;
			}
		}
		

	}

	/// <summary>
	/// Comparison for List.Sort that orders objects from nearest to farthest from this object.
	/// </summary>
	public virtual int ByDistance(GameObject a, GameObject b){
		var distA = Vector3.Distance(transform.position, a.transform.position);
		var distB = Vector3.Distance(transform.position, b.transform.position);
		return distA.CompareTo(distB);
	}

	/// <summary>
	/// While in move mode, the tower is pinned to this object's position every frame.
	/// </summary>
	public virtual void  MoveTower (){
		if(folow)
			tower.gameObject.transform.position = transform.position;
	}

	public virtual void  TowerSell (){
		// Unity runs Destroy at the end of the frame, so the name and health read below are still
		// available.
		Destroy(tower);
		
		var towerType = tower.name;
		if (towerType == "Turret(Clone)")
		{
			health towerHealth = (health) tower.GetComponentInChildren(typeof(health));
			// The refund is the base price plus 150 per level above 1, scaled by current health
			// over maximum health. For example, a level-2 Turret gives 150 + 150 = 300 before
			// scaling.
			var sell = turret1Price + 150*(towerHealth.level-1);
			printTo.parts = (int)(printTo.parts + sell*(towerHealth.h/towerHealth.healthMax)) ;
		}
		else if (towerType == "Turret 2(Clone)")
		{
			health towerHealth = (health) tower.GetComponentInChildren(typeof(health));
			var sell2 = turret2Price + 150*(towerHealth.level-1);
			printTo.parts = (int)(printTo.parts + sell2*(towerHealth.h/towerHealth.healthMax)) ;
		}
		else if (towerType == "Cannon(Clone)")
		{
			health towerHealth = (health) tower.GetComponentInChildren(typeof(health));

			var sell3 = cannonPrice + 150*(towerHealth.level-1);
			printTo.parts = (int)(printTo.parts + sell3*(towerHealth.h/towerHealth.healthMax)) ;
		}
	}

	/// <summary>
	/// Each upgrade costs 150 parts, improves the weapon component and adds 50 to max health,
	/// refilling health to match, up to level 3.
	/// </summary>
	public virtual void  TowerUpgrade (){
		var towerType = tower.name;
		if (towerType == "Turret(Clone)"){			
			if (printTo.parts>= 150){
				health towerHealth = (health) tower.GetComponentInChildren(typeof(health));
				turret1BulletCreateRotate turo = (turret1BulletCreateRotate) tower.GetComponentInChildren(typeof(turret1BulletCreateRotate));
				
				if (towerHealth.level<3){				
					turo.fireRate = turo.fireRate-.1f;
					turo.turretDistance = turo.turretDistance+10;
					turo.damage = turo.damage+4;				
					towerHealth.level = towerHealth.level+1;
					towerHealth.healthMax = towerHealth.healthMax+50;				
					towerHealth.h = towerHealth.healthMax;
					printTo.parts = printTo.parts-150;	
				}
			}
		}			
		else if (towerType == "Turret 2(Clone)"){
			if (printTo.parts>= 150){
				var turos = tower.GetComponentsInChildren(typeof(turret2BulletCreateRotate));
				var printCheck = false;
				health towerHealth = (health) tower.GetComponentInChildren(typeof(health));
				
				// The first component only sets printCheck. With N components every gun is
				// improved, but cost, health and level are applied N−1 times: once for two guns.
				foreach (turret2BulletCreateRotate turo in turos){
				
					if (towerHealth.level<3){
						turo.fireRate = turo.fireRate-.1f;
						turo.turretDistance = turo.turretDistance+10;
						turo.damage = turo.damage+1;
						
						if (printCheck){
							printTo.parts = printTo.parts-150;
							towerHealth.healthMax = towerHealth.healthMax+50;
							towerHealth.h = towerHealth.healthMax;							
							towerHealth.level = towerHealth.level+1;						
						}
						else
							printCheck = true;
					}
				}
			}
		}
		else if (towerType == "Cannon(Clone)"){				
			if (printTo.parts>= 150){
				health towerHealth = (health) tower.GetComponentInChildren(typeof(health));
				cannonBulletCreateRotate cano = (cannonBulletCreateRotate) tower.GetComponentInChildren(typeof(cannonBulletCreateRotate));
				
				if (towerHealth.level<3){				
					cano.fireRate = cano.fireRate-.5f;
					cano.turretDistance = cano.turretDistance+20;
					cano.damage = cano.damage+3;
					cano.radius = cano.radius+1;
					towerHealth.healthMax = towerHealth.healthMax+50;
					towerHealth.h = towerHealth.healthMax;
					towerHealth.level = towerHealth.level+1;										
					printTo.parts = printTo.parts-150;
				}
			}
		}
	}

	/// <summary>
	/// Returns false once the tower's health level reaches 3; the result is true for unknown names
	/// or when there is no tower.
	/// </summary>
	public virtual bool upgradable (){
		upgradeble = true;
		if(tower){
			var towerType = tower.name;
			if (towerType == "Turret(Clone)"){					
				health towerHealth = (health) tower.GetComponentInChildren(typeof(health));
				if (towerHealth.level == 3)
					upgradeble = false;
			}
			else if (towerType == "Turret 2(Clone)"){
				var turos = tower.GetComponentsInChildren(typeof(turret2BulletCreateRotate));
				health towerHealth = (health) tower.GetComponentInChildren(typeof(health));
				
				foreach (turret2BulletCreateRotate turo in turos){
					if (towerHealth.level == 3)
						upgradeble = false;	
				}
			}
			else if (towerType == "Cannon(Clone)"){
				health towerHealth = (health) tower.GetComponentInChildren(typeof(health));
				if (towerHealth.level == 3)
					upgradeble = false;
				
			}
		}
		return upgradeble;
	}	

	/// <summary>
	/// Sets on for every powerOnOff on objects tagged "powerSource", then stores the inverse in
	/// power.
	/// </summary>
	public virtual void  isPower (bool pwr){
		var powerOn = GameObject.FindGameObjectsWithTag("powerSource");
		foreach (GameObject go in powerOn){
			powerOnOff onOff = (powerOnOff) go.GetComponent(typeof(powerOnOff));
			onOff.on = pwr;
		}		
		power = !pwr;
	}

	// Main function
	public virtual void  Main (){}
}
