/*
 * Awards parts when this object's trigger touches a piece. OnTriggerEnter compares the other
 * object's exact name with a fixed list of "(Clone)" names, destroys that object, plays pickUpPart
 * and passes a per-name count to AddParts. AddParts adds the count to room on a healthMetalScanner
 * in this object's children, found in Start, so Start must run before any pickup.
 */
using UnityEngine;

public class pickUpParts : MonoBehaviour
{
	public AudioClip pickUpPart;
	public printToScreen printTo;
	public GameObject map;
	/// <summary>
	/// Receives the added parts; it is set once in Start and used by every AddParts call.
	/// </summary>
	public healthMetalScanner partsC;
	
	// Use this for initialization
	public virtual void Start () {
		// Looks up the scene object named "map" and its printToScreen component.
		map = GameObject.Find("map");
		printTo = (printToScreen) map.GetComponent(typeof(printToScreen));
		// Searches this object and its children, so the scanner may sit on a child.
		partsC = (healthMetalScanner) this.gameObject.GetComponentInChildren(typeof(healthMetalScanner));
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void OnTriggerEnter ( Collider collision  ){
		// The comparison is exact and case-sensitive. Unity appends "(Clone)" to instantiated
		// copies, so only spawned pieces match, not pieces placed directly in the scene.
		string name = collision.gameObject.name;
		
		#region level1 parts
		// Level 1 counts: wing2a gives 4, wing5b gives 6, the other six give 2.
		if(name == "wing2a(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(4);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing2b(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(2);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing3a(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(2);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing3b(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(2);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing4a(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(2);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing4b(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(2);
			audio.PlayOneShot(pickUpPart);
		}		
		else if(name == "wing5a(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(2);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing5b(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(6);
			audio.PlayOneShot(pickUpPart);
		}
		#endregion
		
		#region level 2 parts
		// A separate chain, but every name differs, so across all four chains at most one branch
		// runs per contact. Level 2: wing2a2 gives 6, wing5b2 gives 8, the rest give 4.
		if(name == "wing2a2(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(6);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing2b2(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(4);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing3a2(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(4);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing3b2(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(4);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing4a2(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(4);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing4b2(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(4);
			audio.PlayOneShot(pickUpPart);
		}		
		else if(name == "wing5a2(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(4);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing5b2(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(8);
			audio.PlayOneShot(pickUpPart);
		}
		#endregion
		
		#region level 3
		// Level 3: wing2a3 gives 8, wing5b3 gives 10, the rest give 6.
		if(name == "wing2a3(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(8);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing2b3(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(6);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing3a3(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(6);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing3b3(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(6);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing4a3(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(6);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing4b3(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(6);
			audio.PlayOneShot(pickUpPart);
		}		
		else if(name == "wing5a3(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(6);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "wing5b3(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(10);
			audio.PlayOneShot(pickUpPart);
		}
		#endregion
		
		#region no modifier
		// Unsuffixed pieces: 2a, 5a and 5b give 10, the other five give 8.
		if(name == "2a(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(10);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "2b(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(8);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "3a(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(8);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "3b(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(8);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "4a(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(8);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "4b(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(8);
			audio.PlayOneShot(pickUpPart);
		}		
		else if(name == "5a(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(10);
			audio.PlayOneShot(pickUpPart);
		}
		else if(name == "5b(Clone)")
		{
			Destroy(collision.gameObject);
			AddParts(10);
			audio.PlayOneShot(pickUpPart);
		}
		#endregion
	}
	
	/// <summary>
	/// Adds with no bounds, so a negative count would lower room.
	/// </summary>
	public virtual void AddParts ( int parts  ){
		partsC.room = partsC.room + parts;
	}
}
