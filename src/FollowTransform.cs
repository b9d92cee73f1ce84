/*
 * Each frame copies the target's position onto this object and, when faceForward is set, its
 * forward direction as well. The object's own transform is cached in Start.
 */
using UnityEngine;

[System.Serializable]
public class FollowTransform
		: MonoBehaviour
{
	public Transform targetTransform;
	public bool      faceForward;
	
	private Transform thisTransform;
	
	public void Start()
	{
		this.thisTransform = base.transform;
	}
	
	public void Update()
	{
		this.thisTransform.position = targetTransform.position;
		
		if(this.faceForward)
			this.thisTransform.forward = targetTransform.forward;
	}
}
