/*
 * Drives the building menu. A toggle button opens SPS and metal scanner purchase buttons, closes
 * the tower and wall menus in children, and sets every power source's on flag to match the menu
 * state. Purchases spawn at this object's position and are paid from the parts counter on the
 * map's printToScreen. Each frame it looks for a building or power source within 3 units. If one
 * is found and it is not the main building, a sell button refunds part of its price in proportion
 * to its remaining health.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class buidingsCreateEdit : MonoBehaviour {
	public bool isButtonVisible = false;
	public bool near = false;
	public GameObject metalScaner;
	public GameObject sps;
	public bool power = true;
	public printToScreen printTo;
	public GameObject map;
	public int SPSPrice;
	public int metalScannerPrice; 
	public GameObject building;
	public Texture sell;
	public Texture buildings;
	public Texture metalScannerT;
	public Texture spsT;

	public virtual void Start () {
		// Needs an object named map that carries printToScreen. The prices set here override the
		// Inspector values.
		map = GameObject.Find("map");
		printTo = map.GetComponent(typeof(printToScreen)) as printToScreen;
		SPSPrice = 200;
		metalScannerPrice = 100;
	}
	
	public virtual void Update () {
		FindNearestBuilding();
	}
	
	public virtual void OnGUI () {
		GUI.backgroundColor = Color.clear;
		if (GUI.Button(new Rect((Screen.width * 0.95f) - (Screen.height * 0.12f / 2), (Screen.height * 0.33f), Screen.height * 0.12f, Screen.height * 0.12f), buildings)) {
			if (!isButtonVisible) {
				isButtonVisible = true;
				// Opening this menu closes the tower and wall menus, so both components must exist
				// in children.
				towerCreateEdit tO = gameObject.GetComponentInChildren(typeof(towerCreateEdit)) as towerCreateEdit;
				wallCreateEdit wO = gameObject.GetComponentInChildren(typeof(wallCreateEdit)) as wallCreateEdit;
				tO.isButtonVisible = false;
				wO.isButtonVisible = false;
			} else {
				isButtonVisible = false;
			}
			// isPower gets the new visibility, so power sources are on while the menu is open and
			// off once it closes.
			isPower(isButtonVisible);
		}
		if (isButtonVisible) {
			if (GUI.Button(new Rect((Screen.width * 0.95f) - (Screen.height * 0.18f), (Screen.height * 0.33f), Screen.height * 0.12f, Screen.height * 0.12f), spsT)) {
				// A purchase only happens when parts cover the price; for example, 250 parts buys
				// an SPS and leaves 50.
				if (printTo.parts >= SPSPrice) {
					Instantiate(sps, transform.position, transform.rotation);
					isPower(true);
					printTo.parts = printTo.parts - SPSPrice;
				}
			}
			
			if (GUI.Button(new Rect((Screen.width * 0.95f) - (Screen.height * 0.3f), (Screen.height * 0.33f), Screen.height * 0.12f, Screen.height * 0.12f), metalScannerT)) {
				if (printTo.parts >= metalScannerPrice) {
					Instantiate(metalScaner, transform.position, transform.rotation);
					printTo.parts = printTo.parts - metalScannerPrice;
				}
			}
		}
		// near is tested first, so the sell button is drawn only while FindNearestBuilding has
		// marked something in range.
		if (near && GUI.Button(new Rect((Screen.width * 0.05f) - ((Screen.height * 0.12f) / 2), (Screen.height * 0.44f), Screen.height * 0.12f, Screen.height * 0.12f), sell)) {
			BuildingSell();
		} 
	}
	
	public virtual void  FindNearestBuilding () {	
		GameObject [] data1 = GameObject.FindGameObjectsWithTag("building");
		GameObject [] data2 = GameObject.FindGameObjectsWithTag("powerSource");
		// Buildings and power sources share one candidate list, so both kinds can be sold.
		GameObject [] data = data1.Concat(data2).ToArray();
		
		var closest = new System.Collections.Generic.List <GameObject>(data);
		
		var distance = 0.0f;
		near = false;
		
		// After sorting nearest first, the loop breaks on the first candidate under 3 units. When
		// none is near, building keeps its last value.
		closest.Sort(ByDistance);
		
		for (var i = 0; i < closest.Count; i++) {
			distance = Vector3.Distance(transform.position,closest[i].gameObject.transform.position);
			if (distance < 3) {
				near = true;
				building = closest[i].gameObject;
				// The main building is found but cannot be sold: near is reset while building
				// still points at it. This check needs a rigidbody on it.
				if (building.rigidbody.name == "Main Building") {
					near = false;
				}
				break;
			} else {
				near = false;
			}
		}
	}
	 
	/// <summary>
	/// Orders two objects by their distance from this object, nearer first.
	/// </summary>
	public virtual int  ByDistance (GameObject a, GameObject b) {
	      var lenA = Vector3.Distance(this.transform.position,a.transform.position);
	      var lenB = Vector3.Distance(this.transform.position,b.transform.position);
	      return lenA.CompareTo(lenB);
	}
	
	public virtual void  BuildingSell () {
		var name = building.name;
		if (name == "Metal scaner all(Clone)") {
			var script = building.GetComponentInChildren(typeof(healthMetalScanner)) as healthMetalScanner;
			var health = script.health;
			var healthMax = script.healthMax;
			// The refund is the price scaled by the health fraction; a metal scanner at 30 of 60
			// health returns 100 * 30 / 60 = 50 parts. Names other than these two clone names are
			// not sold.
			printTo.parts = (int)(printTo.parts + (metalScannerPrice * health / healthMax));
			Destroy(building);
		} else if (name == "SPS building(Clone)") {
			var s = building.GetComponentInChildren(typeof(health)) as health;
			var h = s.h;
			var healthMaximal = s.healthMax;
			printTo.parts = (int)(printTo.parts + (SPSPrice * h / healthMaximal));
			Destroy(building);
		}
	}
	
	/// <summary>
	/// Sets each power source's on flag to pwr and stores the opposite value in power.
	/// </summary>
	public virtual void  isPower (bool pwr) { 
		GameObject [] sources = GameObject.FindGameObjectsWithTag("powerSource");
		foreach (var g in sources) {
			var script = g.GetComponent(typeof(powerOnOff)) as powerOnOff;
			script.on = pwr;
		}
		power = !pwr;
	}
	
	public virtual void Main () {
	}
}
