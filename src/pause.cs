/*
 * Runs a pause menu: Update toggles a paused state on Escape, and OnGUI draws the menu while that
 * state is set. Pausing sets the time scale to zero and pauses the audio listener. Unpausing
 * resumes audio only while the stored "disableAudio" preference is 0. When opt is set, an options
 * panel replaces the main buttons and edits sensitivity and the audio preference, saving each
 * change to PlayerPrefs at once. Start loads the stored sensitivity, and OnLevelWasLoaded sets the
 * time scale back to 1.
 */
using UnityEngine;

[System.Serializable]
public class pause : MonoBehaviour
{
	public bool IsPaused= false;
	public bool opt=false;
	public Texture logo;
	public Texture background;
	public Texture continueGame;
	public Texture restart;
	public Texture options;
	public Texture levels;
	/// <summary>
	/// Kept as decimal so repeated 0.1 steps show exactly, e.g. 1.3 + 0.1 prints 1.4; it is stored
	/// as a float in PlayerPrefs.
	/// </summary>
	public decimal sensitivity=1.3m;
	public Texture plus;
	public Texture minus;
	public Texture SoundOnTexture;
	public Texture off;
	public void  OnLevelWasLoaded ()
	{
		Time.timeScale = 1;
	}
	
	public void  Start ()
	{
		// GetFloat returns 0 for a missing key, so 0 counts as unset and the default 1.3 is
		// written instead.
		if (PlayerPrefs.GetFloat("sensitivity")!=0)
			sensitivity = (decimal)PlayerPrefs.GetFloat("sensitivity");
		else
			PlayerPrefs.SetFloat("sensitivity", (float)sensitivity);
	}
	
	public void  Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (IsPaused==true) IsPaused = false;
			else IsPaused= true;
			
			if (IsPaused==true)
			{
				// With time scale 0, Update still runs, so Escape can unpause.
				Time.timeScale=0;
				AudioListener.pause=true;
			}
			else
			{
				// A stored value of 1 keeps audio paused after resuming.
				if (PlayerPrefs.GetInt("disableAudio")==0)
					AudioListener.pause=false;
				else
					AudioListener.pause=true;
				// Clearing opt makes the next pause open on the main buttons.
				opt=false;
				Time.timeScale = 1;
			}
		}
	}
	
	public void  OnGUI ()
	{
		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		// The skin's shared Label style is changed in place, so alignment is reset here each
		// frame.
		labelStyle.alignment = TextAnchor.UpperLeft;
		if (IsPaused==true)
		{
			GUI.backgroundColor = Color.clear;
			GUI.depth = 0;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
			// Sizes scale with screen width; at 1000 wide the logo is 514 wide at x = 243.
			GUI.DrawTexture (new Rect(Screen.width*0.5f-Screen.width*0.514f/2,Screen.height*0.2f-Screen.width*0.069f/2,Screen.width*0.514f,Screen.width*0.069f), logo);
			labelStyle.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(Screen.width*0.5f-Screen.width*0.4f/2,Screen.height*0.9f,Screen.width*0.4f,30), "Created by Jordan Reyes", labelStyle);
			if (opt==true)
			{
				labelStyle.alignment = TextAnchor.UpperCenter;
				if (GUI.Button (new Rect(Screen.width*0.6f-Screen.width*0.057f/2,Screen.height*0.4f-Screen.width*0.058f/2,Screen.width*0.057f,Screen.width*0.058f), plus))
				{					
					sensitivity+=0.1m;
					PlayerPrefs.SetFloat("sensitivity", (float)sensitivity);
					PlayerPrefs.Save();
				}
				if (GUI.Button (new Rect(Screen.width*0.4f-Screen.width*0.057f/2,Screen.height*0.4f-Screen.width*0.027f/2,Screen.width*0.057f,Screen.width*0.027f), minus))
				{					
					sensitivity-=0.1m;
					PlayerPrefs.SetFloat("sensitivity", (float)sensitivity);
					PlayerPrefs.Save();
				}
				
				// At most one sound button is drawn: clicking the first flips the value, and the
				// else-if is skipped. Values other than 0 or 1 draw neither.
				if (PlayerPrefs.GetInt ("disableAudio")==0 && GUI.Button (new Rect(Screen.width*0.5f-Screen.width*0.122f/2,Screen.height*0.6f-Screen.width*0.057f/2,Screen.width*0.122f,Screen.width*0.057f),SoundOnTexture))
				{
					AudioListener.pause=true;
					PlayerPrefs.SetInt("disableAudio",1);
					PlayerPrefs.Save();
				}
				else if (PlayerPrefs.GetInt ("disableAudio")==1 && GUI.Button (new Rect(Screen.width*0.5f-Screen.width*0.16f/2,Screen.height*0.6f-Screen.width*0.057f/2,Screen.width*0.16f,Screen.width*0.057f),off))
				{
					AudioListener.pause=false;
					PlayerPrefs.SetInt("disableAudio",0);
					PlayerPrefs.Save();
				}
				// Rich-text size is 5% of screen height, e.g. 36 at 720 high.
				GUI.Label(new Rect(Screen.width*0.5f-200,Screen.height*0.3f-10,400,80), "<size="+Screen.height*0.05f+">"+"Controller sensitivity:"+"</size>");
				GUI.Label(new Rect(Screen.width*0.5f-200,Screen.height*0.39f-10,400,80), "<size="+Screen.height*0.05f+">"+sensitivity+"</size>");
				GUI.Label(new Rect(Screen.width*0.5f-200,Screen.height*0.48f,400,80), "<size="+Screen.height*0.05f+">"+"Sound is:"+"</size>");
			}
			else
			{
				if (GUI.Button(new Rect(Screen.width*0.5f-Screen.width*0.469f/2,Screen.height*0.4f-Screen.width*0.065f/2,Screen.width*0.469f,Screen.width*0.065f), continueGame))
				{
					Time.timeScale=1;
					IsPaused=false;
					if (PlayerPrefs.GetInt("disableAudio")==0)
						AudioListener.pause=false;
				}
				// The time scale stays 0 here; OnLevelWasLoaded resets it after the reload.
				if (GUI.Button (new Rect(Screen.width*0.5f-Screen.width*0.427f/2,Screen.height*0.52f-Screen.width*0.065f/2,Screen.width*0.427f,Screen.width*0.065f), restart)) Application.LoadLevel(Application.loadedLevel);
				if (GUI.Button (new Rect(Screen.width*0.5f-Screen.width*0.414f/2,Screen.height*0.64f-Screen.width*0.065f/2,Screen.width*0.414f,Screen.width*0.065f), options))opt=true;
				if (GUI.Button (new Rect(Screen.width*0.5f-Screen.width*0.2f/2,Screen.height*0.76f-Screen.width*0.065f/2,Screen.width*0.2f,Screen.width*0.065f), levels))
				{
					Application.LoadLevel ("menu");
				}
			}
		}
	}
	
	public void  Main ()
	{
	}
}
