/*
 * Runs enemy waves. Each frame Rounds counts objects tagged enemy and, once none are left and
 * start is true, lowers the UFO and spawns a new wave after timer seconds. create raises round,
 * draws random counts for four enemy types and scatters them around this object, and resets count2
 * so that OnGUI shows the round banner. AddParts adds one part to the map's printToScreen every
 * partsTimer seconds while enemies remain.
 */
using System;
using UnityEngine;

[Serializable]
public class enemyCreate : MonoBehaviour
{
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	
	public GameObject shootingEnemy;
	
	public int count2 = 200;
	
	public GameObject[] gos;
	
	public int i;
	public int round = 1;
	public int enemyAlive;
	
	public bool start;
	
	public float timer = 6;
	
	public float lastShot;
	
	public float partsTimer = 1;
	
	private float lastPart;
	
	public printToScreen printTo; 
	
	public GameObject map; 
	
	public UfoController ufoSk;
	
	public virtual void OnGUI()
	{
		GUIStyle labelStyle = GUI.skin.GetStyle("Label");
		labelStyle.alignment = TextAnchor.MiddleCenter;
		
		if(count2 < 200)
		{
			// round is raised before the banner shows, so the first wave is labelled Round: 1; the
			// banner lasts 200 OnGUI calls.
			GUI.Label(new Rect(Screen.width*0.4f,Screen.height*0.4f,Screen.width*0.2f,Screen.height*0.2f),"<size=20> Round: " + (round - 1)  + "</size>");
			count2++;
		}
	}
	
	public virtual void Start()
	{
		// Objects named map (carrying a printToScreen) and, in Rounds, UFO must exist, or the
		// member access on the null lookup throws.
		map = GameObject.Find("map");
		printTo = (printToScreen)map.GetComponent(typeof(printToScreen));
		lastShot = Time.time;
	}
	
	public virtual void Update()
	{
		Rounds();
		AddParts();
	}
	
	public virtual void Rounds()
	{
		if(enemyAlive == 0 && start)
		{
			ufoSk = (UfoController)GameObject.Find("UFO").gameObject.GetComponentInChildren(typeof(UfoController));
			ufoSk.down = true;
			
			
			// lastShot is reset on every frame the wave is still alive, so the delay counts from
			// the moment both conditions first hold.
			if(Time.time > timer + lastShot)
			{
				start = false;
				create();
				lastShot = Time.time;
			}
		}
		else
			lastShot = Time.time;
			
			// enemyAlive is refreshed after the test above, so that test sees the previous frame's
			// count.
			if(GameObject.FindGameObjectsWithTag("enemy") != null)
			{
				gos = GameObject.FindGameObjectsWithTag("enemy");
				enemyAlive = gos.Length;
			}
	}
	
	public virtual void AddParts()
	{
		if(Time.time > partsTimer + lastPart && enemyAlive != 0)
		{
			printTo.parts = printTo.parts + 1;
			lastPart = Time.time;
		}
	}
	
	public virtual void create()
	{
		int enemy1Count = 0;
		int enemy2Count = 0;
		int enemy3Count = 0;
		int shootingEnemyCount = 0;
		
		int x = 0;
		int z = 0;
		
		round++; 
		
		// The body runs first, then the step draws shootingEnemyCount, and drawing repeats until
		// at least one count is nonzero. Float Range includes its maximum and the cast truncates:
		// at round 6 each count comes from 0 to 3.0, giving 0, 1 or 2, and 3 only on an exact 3.0.
		for(; (enemy1Count == 0) && (enemy2Count == 0) && (enemy3Count == 0) && (shootingEnemyCount == 0) ; shootingEnemyCount = (int)UnityEngine.Random.Range(0,round*0.5f))
		{
			enemy1Count = (int)UnityEngine.Random.Range(0,round*0.5f);
			enemy2Count = (int)UnityEngine.Random.Range(0,round*0.5f);
			enemy3Count = (int)UnityEngine.Random.Range(0,round*0.5f);
		}
		
		
	
		count2 = 0;
		for(i = 0;i < enemy1Count;i++)
		{
			// Integer Range excludes its maximum, so offsets run from -20 to 19 on x and z.
			x = UnityEngine.Random.Range(-20,20);
			z = UnityEngine.Random.Range(-20,20);
			Instantiate(enemy1,new Vector3(transform.position.x + x, 1 , transform.position.z + z),transform.rotation);
		} 
		for(i = 0;i < enemy2Count;i++)
		{
			x = UnityEngine.Random.Range(-20,20);
			z = UnityEngine.Random.Range(-20,20);
			Instantiate(enemy2,new Vector3(transform.position.x + x, 1 , transform.position.z + z),transform.rotation);
		}
		for(i = 0;i < enemy3Count;i++)
		{
			x = UnityEngine.Random.Range(-20,20);
			z = UnityEngine.Random.Range(-20,20);
			Instantiate(enemy3,new Vector3(transform.position.x + x, 1 , transform.position.z + z),transform.rotation);
		}
		for(i = 0;i < shootingEnemyCount;i++)
		{
			x = UnityEngine.Random.Range(-20,20);
			z = UnityEngine.Random.Range(-20,20);
			// Shooting enemies spawn at height 2.2 instead of 1.
			Instantiate(shootingEnemy,new Vector3(transform.position.x + x, 2.2f , transform.position.z + z),transform.rotation);
		}
	}
	
	public virtual void Main()
	{
	}
}
