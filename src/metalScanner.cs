/*
 * Each frame, steers a collector toward the nearest object tagged parts, or back to its home point
 * when there is none or isRoom is false. Within 10 units it pulls the part one unit per frame
 * toward itself, and under 4 units it snaps the part onto itself.
 */
using UnityEngine;

[System.Serializable]
public class metalScanner : MonoBehaviour {
	public GameObject part;
	public bool isRoom = true;
	public int distance;
	public Vector3 home;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		FindNearestPart();
		move();
		// Falling below y -1 puts it back at y 0.5, keeping x and z.
		if (transform.position.y < -1) {
			Vector3 pos = transform.position;
		 	pos.y = 0.5f;
			transform.position = pos;
		} 
	}
	
	public virtual void  FindNearestPart () {	
		GameObject [] data = GameObject.FindGameObjectsWithTag("parts");
		var closest = new System.Collections.Generic.List <GameObject>(data);
		closest.Sort(ByDistance);
		if (closest.Count != 0) {
			part = closest[0].gameObject;
		} else {
			part = null;
		}
	}
	 
	public virtual int  ByDistance (GameObject a, GameObject b) {
	      var lenA = Vector3.Distance(this.transform.position,a.transform.position);
	      var lenB = Vector3.Distance(this.transform.position,b.transform.position);
	      return lenA.CompareTo(lenB);
	}
	
	public virtual void  move () {
		if (part && isRoom) {
			// The target keeps the collector's own height, so LookAt only turns it about the
			// vertical axis. Velocity then grows by forward/3 every frame.
			var q = new Vector3(part.transform.position.x, transform.position.y, part.transform.position.z);
		    transform.LookAt(q);
		    rigidbody.velocity += transform.forward / 3;
		    
		    // The cast truncates, for example 9.8 becomes 9, so both thresholds act on whole
		    // units.
		    distance = (int)Vector3.Distance(transform.position, part.transform.position);
		    if (distance < 10) {
		    	part.transform.LookAt(transform.position);
		    	part.transform.position = part.transform.position + part.transform.forward;
		    	if (distance < 4) {
		    		part.transform.position = transform.position;
		    	} 
		    } 
		} else {
		    var w = new Vector3(home.x, transform.position.y, home.z);
		    transform.LookAt(w);
		    rigidbody.velocity += transform.forward / 3;	
		}
	}
	
	public virtual void Main () {
		 // home is taken from the parent's position, so the scanner needs a parent.
		 home = transform.parent.position;
	}
}
