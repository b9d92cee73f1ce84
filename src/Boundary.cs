/*
 * Serializable min and max corners of a rectangle, both starting at zero.
 */
using UnityEngine;

[System.Serializable]
public class Boundary
{
	public Vector2 min;
	public Vector2 max;
	
	public Boundary()
	{
		min = Vector2.zero;
		max = Vector2.zero;
	}
}
