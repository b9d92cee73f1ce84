/*
 * Each frame, sends a repair unit toward the nearest damaged tower, wall, power source or
 * building. It heads back to its home point when nothing is damaged or isSupplies is false. An
 * object counts as damaged when the health component on it or a child has h below healthMax.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class repairer : MonoBehaviour {
	public GameObject closest;
	public bool isSupplies = true;
	public Vector3 home;
	public int distance;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		FindNearestObject();
		move();
	}
	
	public virtual void  FindNearestObject () {
		GameObject [] towers = GameObject.FindGameObjectsWithTag("tower");
		GameObject [] walls = GameObject.FindGameObjectsWithTag("wall");
		GameObject [] sources = GameObject.FindGameObjectsWithTag("powerSource");
		GameObject [] buildings = GameObject.FindGameObjectsWithTag("building");
		// Every object with these tags must carry a health component on itself or a child, since
		// its h and healthMax are read directly.
		GameObject [] data = towers.Concat(walls).Concat(sources).Concat(buildings).ToArray();
		
		var closest  = new System.Collections.Generic.List <GameObject>(data);
		closest.Clear();
		var counter = 0;
		foreach (var g in data) {
			// data[counter] is the same element as g; counter tracks its index.
			var script = data[counter].GetComponentInChildren(typeof(health)) as health;
			var h = script.h;
			var healthMax = script.healthMax;
			if (h < healthMax) {
				closest.Add(g);
			} 
			// this.closest is refreshed after each candidate. After the last one it holds the
			// nearest damaged object, or null when none is damaged. With no tagged objects at all,
			// it keeps its earlier value.
			if (closest.Count != 0) {
				closest.Sort(ByDistance);
				this.closest = closest[0].gameObject;
			} else {
				this.closest = null;
			}
			counter = counter + 1;
		}
	}
	 
	public virtual int  ByDistance (GameObject a, GameObject b) {
	      var lenA = Vector3.Distance(this.transform.position,a.transform.position);
	      var lenB = Vector3.Distance(this.transform.position,b.transform.position);
	      return lenA.CompareTo(lenB);
	}
	
	public virtual void  move () {
		if (closest && isSupplies) {
			// The target keeps the unit's own height so it only turns about the vertical axis.
			// Velocity grows by forward/3 every frame in either branch.
			var q = new Vector3(closest.transform.position.x, transform.position.y, closest.transform.position.z);
		    transform.LookAt(q);
		    rigidbody.velocity = rigidbody.velocity + transform.forward / 3; 
		} else {
		    var w = new Vector3(home.x, transform.position.y, home.z);
		    transform.LookAt(w);
		    rigidbody.velocity = rigidbody.velocity + transform.forward / 3;	
		}
	}
	
	public virtual void Main () {
		 // home is taken from the parent's position, so the repairer needs a parent.
		 home = transform.parent.position;
	}
}
