/*
 * Keeps the powerSources object's active state in line with on every frame. Its isCloseSPS method
 * tells whether the nearest "powerSource"-tagged object lies within 50 units of a point; the
 * turret scripts call it to decide whether to fire.
 */
using UnityEngine;
using System.Collections.Generic;



public class powerOnOff : MonoBehaviour
{
	public GameObject powerSources;
	public Vector3 position;
	public bool on;
	
	public powerOnOff (){
		on = true;
	}
	
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		// The two checks only write active when it differs from on.
		if(on && !powerSources.active)
		{	
			powerSources.active = true;
		}
		
		if(!on && powerSources.active)
		{	
			powerSources.active = false;
		}
	}
	
	public virtual bool isCloseSPS ( Vector3 pos  ){
		
		// Must be stored before the sort, because the ByDistance comparator measures from this
		// field.
		position = pos;
		GameObject[] targets = GameObject.FindGameObjectsWithTag("powerSource");
		
		List<GameObject> sources = new List<GameObject>(targets);
		sources.Sort(ByDistance);
		Vector3 nearest = sources[0].gameObject.transform.position;
		
		float distance = Vector3.Distance(nearest, pos);
		
		bool flag;
		// The limit is strict: 49.9 units counts as close, 50 does not.
		if(distance >= 50)
			flag = false;
		else
			flag = true;
		return flag;
	}
	
	public virtual int ByDistance ( GameObject a , GameObject b  ){
		
		float distanceToA = Vector3.Distance(this.position, a.transform.position);
		float distanceToB = Vector3.Distance(this.position, b.transform.position);
		return distanceToA.CompareTo(distanceToB);
	}
}
