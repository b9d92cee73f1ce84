/*
 * Each frame asks the tagged power source whether this wall's position counts as powered. Once it
 * does not, the wall destroys laserWall-tagged objects touching its position.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class LaserWall
		: MonoBehaviour
{
	public GameObject PowerSource;
	public bool powerOn;
	
	public void Start()
	{
		this.PowerSource = GameObject.FindGameObjectWithTag("powerSource");
	}
	
	public void Update()
	{
		this.powerOn = ((powerOnOff)this.PowerSource.GetComponent(typeof(powerOnOff))).isCloseSPS(this.transform.position);
		
		if(!this.powerOn)
			this.LaserWallDestroy();
	}
	
	public void LaserWallDestroy()
	{
		// Collects the game objects of colliders within 0.01 units of this position, leaving out
		// this object's own collider.
		GameObject[] nearby = Physics.OverlapSphere(transform.position, 0.01f).Except(new Collider[]{collider}).Select(c => c.gameObject).ToArray();
		
		foreach (GameObject g in nearby) {
			if (g.tag == "laserWall")
				Destroy(g);
		}
	}
}
