/*
 * Lets the player build, move, sell and link walls, and start enemy waves, through on-screen
 * buttons. Update finds the wall within 3 units to edit and drags it in move mode. While the build
 * panel is open, Update also highlights the closest wall in red and measures the gap to it. A new
 * wall bought with the first build button is joined to that highlighted wall by a thin "laserWall"
 * cube. WallSelect can also link two existing walls chosen one after another. Its chosen positions
 * stay in the two temporary arrays between clicks.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

[Serializable]
public class wallCreateEdit : MonoBehaviour {
	
	public GameObject newWall ;

	public bool near;
	public bool folow;

	public bool isButtonVisible;

	public Color realColor;
	public GameObject prevWall;

	public GameObject closest;

	public Material transparent;
	private GameObject wall;

	/// <summary>
	/// Hold the X and Z of walls chosen by WallSelect; at most two entries, cleared after linking
	/// or cancelling.
	/// </summary>
	public UnityScript.Lang.Array tempWallPosX = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array tempWallPosZ = new UnityScript.Lang.Array();
	public bool enemys;

	/// <summary>
	/// Shared by ClosestWall, WallSelect and CreateWall: the two ends of a link, their midpoint and
	/// their distance. A distance of 0 means no link is pending.
	/// </summary>
	public float wallLX;
	public float wallLZ;
	public float wallRX;
	public float wallRZ;
	public float centerX;
	public float centerZ;

	public float distance;

	public bool power = true;

	public printToScreen printTo;
	public GameObject map;

	public int wallPrice;

	public Texture start ;
	public Texture select ;
	public Texture sell ;
	public Texture move ;
	public Texture walls ;

	public Texture wallT ;
	public Texture wall2T ;

	public enemyCreate script;

	// Use this for initialization
	public virtual void  Start (){
		map = GameObject.Find("map");
		printTo = (printToScreen) map.GetComponent(typeof(printToScreen));
		wallPrice = 50;	
		// Needs an object named "UFO" carrying enemyCreate, whose start and enemyAlive fields
		// drive the start button.
		script = (enemyCreate) GameObject.Find("UFO").gameObject.GetComponent(typeof(enemyCreate));
	}
	
	// Update is called once per frame
	public virtual void Update (){
		FindNearestWall();
		MoveWall();
		ClosestWall();
	}

	public virtual void  OnGUI (){
	
		GUI.backgroundColor = Color.clear;

		// The start button shows only when no wave has started and no enemies are alive; pressing
		// it sets start.
		if(!script.start && script.enemyAlive == 0)
			if (GUI.Button (new Rect(Screen.width * 0.95f - Screen.height * 0.12f/2 , Screen.height * 0.22f          
			                         ,Screen.height * 0.12f ,Screen.height * 0.12f ) , start) ){
				script.start = true;	
				
			}

		if (GUI.Button (new Rect(Screen.width * 0.95f - Screen.height * 0.12f/2 , Screen.height * 0.44f
        ,Screen.height * 0.12f ,Screen.height * 0.12f ) , walls) ){
			if (!isButtonVisible){
				isButtonVisible = true;
				buidingsCreateEdit tempB = (buidingsCreateEdit) gameObject.GetComponentInChildren(typeof(buidingsCreateEdit));
				towerCreateEdit tempT = (towerCreateEdit) gameObject.GetComponentInChildren(typeof(towerCreateEdit));

				tempB.isButtonVisible = false;
				tempT.isButtonVisible = false;
			}
			else{
				isButtonVisible = false;
				// Closing the panel gives the red-highlighted wall its stored colour back.
				if (prevWall)
					prevWall.renderer.material.color = realColor;
			}			
			isPower(isButtonVisible);
		}
		
		if(isButtonVisible){
			if (GUI.Button (new Rect(Screen.width * 0.95f - Screen.height * 0.18f, Screen.height * 0.44f        
			                         ,Screen.height * 0.12f ,Screen.height * 0.12f ) ,wallT) ){
				
				if(printTo.parts >= wallPrice){
					Instantiate(newWall, transform.position, transform.rotation);
					// Links the new wall to the closest wall using the midpoint and distance
					// worked out by ClosestWall this frame; the second build button skips this.
					CreateWall();
					printTo.parts = printTo.parts - wallPrice;
				}
			}
			
			if (GUI.Button (new Rect(Screen.width * 0.95f - Screen.height * 0.3f, Screen.height * 0.44f        
			                         ,Screen.height * 0.12f ,Screen.height * 0.12f ) , wall2T) ){
				
				if(printTo.parts >= wallPrice){
					Instantiate(newWall, transform.position, transform.rotation);
					printTo.parts = printTo.parts - wallPrice;
				}
			}		
		}

		// Edit buttons are hidden while the build panel is open, so highlighting and editing don't
		// overlap.
		if (near && !isButtonVisible){
			if (GUI.Button (new Rect(Screen.width * 0.05f - Screen.height * 0.12f/2 , Screen.height * 0.55f         
			        ,Screen.height * 0.12f ,Screen.height * 0.12f ) , move) ){
				if (!folow)
					folow = true;
				else
					folow = false;
				
				isPower(folow);
			}
			if (!folow){
				if (GUI.Button (new Rect(Screen.width * 0.05f - Screen.height * 0.12f/2 , Screen.height * 0.44f
				        ,Screen.height * 0.12f ,Screen.height * 0.12f ) , sell) )
					WallSell();
				if (GUI.Button (new Rect(Screen.width * 0.05f - Screen.height * 0.12f/2 , Screen.height * 0.33f
				        ,Screen.height * 0.12f ,Screen.height * 0.12f ) , select) )
					WallSelect();	
			}
		}
	}

	public virtual void  FindNearestWall (){
		GameObject[] gos1 = GameObject.FindGameObjectsWithTag("wall");
		
		var mylist= new List<GameObject>(gos1);
	
		var dist  = 0.0f;
		near = false;
		mylist.Sort(ByDistance);

		for(int i = 0; i < mylist.Count; i++){
			dist = Vector3.Distance(transform.position, mylist[i].gameObject.transform.position) ;
			if (dist < 3){	
				near = true;
				wall = mylist[i].gameObject;
				break;
			}
			else {
				near = false;				
			}
		}
		
	}

	public virtual int ByDistance(GameObject a, GameObject b){
		var distA = Vector3.Distance(transform.position, a.transform.position);
		var distB = Vector3.Distance(transform.position, b.transform.position);
		return distA.CompareTo(distB);
	}

	public virtual void  MoveWall (){
		if (folow){
			// Finds colliders within 0.01 of the wall's centre other than this object's own. Laser
			// walls end at wall centres, so this picks up the links that touch it, which are
			// removed before the wall moves.
			var hitWall= Physics.OverlapSphere(wall.transform.position, 0.01f).Except(new Collider[]{collider}).Select(c=>c.gameObject).ToArray();
			
			foreach (GameObject i in hitWall){
				if (i.tag == "laserWall")
					Destroy(i);
			}
			this.wall.gameObject.transform.position = transform.position;
		}
	}
	public virtual void  WallSell (){
			// This overlap includes the wall itself (tag "wall"), so the wall and its links are
			// destroyed together.
			var hitWall= Physics.OverlapSphere(wall.transform.position, 0.01f).Except(new Collider[]{collider}).Select(c=>c.gameObject).ToArray();
			
			foreach (GameObject i in hitWall){
				if (i.tag == "wall" || i.tag == "laserWall")
					Destroy(i);
			}

		
		health wallHealth = (health) wall.GetComponentInChildren(typeof(health));
		// Refund is wallPrice scaled by remaining health; Destroy is deferred, so the health
		// component is still readable.
		printTo.parts = (int)(printTo.parts + wallPrice*wallHealth.h/wallHealth.healthMax);
	}

	public virtual void  ClosestWall (){
		if (isButtonVisible){
			closest = null;
			GameObject[] gos1 = GameObject.FindGameObjectsWithTag("wall");
			
			var mylist= new List<GameObject>(gos1);			
	
			mylist.Sort(ByDistance);
			if (mylist.Count != 0){
				closest = mylist[0].gameObject;				
				if (closest != prevWall && prevWall)
					prevWall.renderer.material.color = realColor;
				
				// The stored colour is only captured when the wall isn't already red, so later
				// frames don't store red as its real colour.
				if (closest.renderer.material.color != Color.red){
					prevWall = closest;	
					realColor = closest.renderer.material.color;			
					closest.renderer.material.color = Color.red;
				}
				
				// Left end is this object and right end is the closest wall. For example, (0,0)
				// and (4,2) give centre (2,1).
				wallLX = transform.position.x;
				wallLZ = transform.position.z;
				wallRX = closest.transform.position.x;
				wallRZ = closest.transform.position.z;
				centerX = (wallLX+wallRX)/2;
				centerZ = (wallLZ+wallRZ)/2;
				
				distance = Vector3.Distance(transform.position, closest.transform.position);
			}
			
		}
		else if (prevWall && prevWall.renderer.material.color == Color.red)
			prevWall.renderer.material.color = realColor;

	}

	/// <summary>
	/// Two-step link: the first call marks a wall green and stores it, and the second builds the
	/// link. Calling it on a green wall cancels the selection. Power is on only while a selection
	/// is pending.
	/// </summary>
	public virtual void  WallSelect (){
		if (this.wall.renderer.material.color != Color.green){
			isPower(true);
			if (tempWallPosX.length == 0)
				this.wall.renderer.material.color = Color.green;
			tempWallPosX.Add(this.wall.transform.position.x);
			tempWallPosZ.Add(this.wall.transform.position.z);
			if (tempWallPosX.length == 2){
				isPower(false);
				wallLX = (float)tempWallPosX[0];
				wallLZ = (float)tempWallPosZ[0];
				wallRX = (float)tempWallPosX[1];
				wallRZ = (float)tempWallPosZ[1];
				centerX = (wallLX+wallRX)/2;
				centerZ = (wallLZ+wallRZ)/2;


				// Distance is measured in the XZ plane only, since the link is placed at height 0.
				distance = Vector2.Distance(new Vector2((float)tempWallPosX[0], (float)tempWallPosZ[0]), new Vector2((float)tempWallPosX[1], (float)tempWallPosZ[1]));

				GameObject wallY = GameObject.CreatePrimitive(PrimitiveType.Cube);
				wallY.transform.position = new Vector3(centerX,0,centerZ);			
				// Facing the first end points the cube's local Z along the segment, so a Z scale
				// equal to distance spans wall to wall. X scale 0 makes it a flat sheet 8 high.
				wallY.transform.LookAt(new Vector3((float)tempWallPosX[0],0,(float)tempWallPosZ[0]));								
				wallY.transform.localScale = new Vector3(0,8,distance);
				wallY.tag = "laserWall";			
				wallY.renderer.material = transparent;

				tempWallPosX.Clear();
				tempWallPosZ.Clear();
				var walls = GameObject.FindGameObjectsWithTag("wall");
				// Every wall is then set black, which clears the green mark.
				foreach (GameObject wall in walls){
					wall.renderer.material.color = Color.black;
				}
			}
		}
		else{
			this.wall.renderer.material.color = Color.black;
			tempWallPosX.Clear();
			tempWallPosZ.Clear();
			isPower(false);
		}

	}

	public virtual void  CreateWall (){
		// distance is reset afterwards, so one call builds at most one link until ClosestWall
		// measures again.
		if (distance > 0){
			GameObject wallY = GameObject.CreatePrimitive(PrimitiveType.Cube);
			wallY.transform.position = new Vector3(centerX,0,centerZ);			
			wallY.transform.LookAt(transform.position);								
			wallY.transform.localScale = new Vector3(0,8,distance);
			wallY.tag = "laserWall";			
			wallY.renderer.material = transparent;
			distance = 0;		
		}	
	}

	public virtual void  isPower (bool pwr){
		var powerOn = GameObject.FindGameObjectsWithTag("powerSource");
		foreach (GameObject go in powerOn){
			powerOnOff onOff = (powerOnOff) go.GetComponent(typeof(powerOnOff));
			onOff.on = pwr;
		}		
		power = !pwr;
	}

	// Main function
	public virtual void  Main (){}
}
