/*
 * Each frame, turns the object about its vertical axis by five times the device's sideways tilt,
 * and shows the resulting vector on screen.
 */
using UnityEngine;

[System.Serializable]
public class accelerometer : MonoBehaviour {
	public Vector3 dir = Vector3.zero;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		dir.x = (Input.acceleration.x * 5);
		transform.Rotate(0, dir.x, 0);
	}
	
	public virtual void OnGUI () {
		GUI.skin.label.fontSize = 20;
		GUI.Label(new Rect(Screen.width / 2 - 50, Screen.height / 3 + 10, 200, 40), "acc: " + dir);
	}
	
	public virtual void Main () {
	}
}
