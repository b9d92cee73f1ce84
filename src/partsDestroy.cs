/*
 * Destroys the attached GameObject ten seconds after Main runs.
 */
using UnityEngine;

[System.Serializable]
public class partsDestroy : MonoBehaviour
{
	public void  Main ()
	{
		Destroy (gameObject, 10);
	}
}
