/*
 * Switches between two cameras with one on-screen button, keeping exactly one enabled and tracking
 * which one is active in mainCam.
 */
using UnityEngine;

[System.Serializable]
public class cameraPosition : MonoBehaviour {
	public Texture cam;
	public bool mainCam = true;
	public Camera cam1;
	public Camera cam2; 
	
	public virtual void OnGUI () {
		GUI.backgroundColor = Color.clear;
		// Both branches draw the same button, and mainCam chooses which swap a click performs.
		if (mainCam && GUI.Button(new Rect((Screen.width * 0.95f) - 20, (Screen.width * 0.02f), 40, 40), cam)) {
			cam1.enabled = false;
			cam2.enabled = true;
			mainCam = false;
		} else if (!mainCam && GUI.Button(new Rect((Screen.width * 0.95f) - 20, (Screen.width * 0.02f), 40, 40), cam)) {
			cam1.enabled = true;
			cam2.enabled = false;
			mainCam = true;
		}
	}
	
	public virtual void Main () {
		// Main finds the cameras by the object names Camera1 and Camera2, replacing any Inspector
		// assignment.
		cam1 = GameObject.Find("Camera1").camera;
		cam2 = GameObject.Find("Camera2").camera;
	}
}
