/*
 * Declares a Main method whose body is empty, doing nothing.
 */
using UnityEngine;

[System.Serializable]
public class partsMove : MonoBehaviour
{
	public void  Main ()
	{
	}
}
