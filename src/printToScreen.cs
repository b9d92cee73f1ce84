/*
 * Draws the health and parts counters each OnGUI pass and sets gameOver.gameOver once health
 * reaches zero or below.
 */
using UnityEngine;

public class printToScreen : MonoBehaviour
{
	
	public int parts;
	public int health;
	public Texture healthPic;
	public Texture partsPic;
	public gameover gameOver;
	
	public printToScreen (){
		parts = 1000;
		health = 100;
	}
	public virtual void Start (){
		gameOver = (gameover) this.gameObject.GetComponent(typeof(gameover));
	}
	
	public virtual void OnGUI ( ){
		GUI.skin = null;
		// The margin scales with screen width: at 1000 pixels it is 20, and each icon and number
		// sits 40 pixels to the right of the one before.
		GUI.Label(new Rect(Screen.width * 0.02f, Screen.width * 0.02f, 40, 40), healthPic);
        GUI.Label(new Rect(Screen.width * 0.02f + 40, Screen.width * 0.02f + 5, 200, 40), "<size=20>"+ health + "</size>");
		GUI.Label(new Rect(Screen.width * 0.02f + 80, Screen.width * 0.02f, 40, 40), partsPic);
        GUI.Label(new Rect(Screen.width * 0.02f + 120, Screen.width * 0.02f + 5, 200, 40), "<size=20>"+ parts + "</size>");
		// Uses the gameover component that Start found on this same object.
		if(health <= 0)
			gameOver.gameOver = true;
	}
}
