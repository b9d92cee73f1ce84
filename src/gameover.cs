using UnityEngine;

/// <summary>
/// Set by printToScreen once the player's health is gone: shows the game-over and stops time.
/// </summary>
[System.Serializable]
public class gameover : MonoBehaviour {
	public bool gameOver = false;
	
	public virtual void OnGUI () {
		if (gameOver) {
			Time.timeScale = 0;
			GUI.Label(new Rect(Screen.width * 0.4f, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.2f), "<size=40>Game over</size>");
		}
	}
	
	public virtual void Main () {
	}
}
