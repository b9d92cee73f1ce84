/*
 * Drives a hovering object through two per-frame steps. At or below height 26, Shaking bobs it
 * between 24.5 and 25.5 and shows red. Move runs one-unit-per-frame descents to 26, picking one
 * random x and z per descent. It also runs climbs to 150, and starts a climb once delay seconds
 * pass since lastShot while idle.
 */
using UnityEngine;

[System.Serializable]
public class UfoController
		: MonoBehaviour
{
	public float     maxSpeed;
	public float     acc;
	public bool      shake;
	public GameObject red;
	public int       delay;
	public int       lastShot;
	public bool      down;
	public bool      up;
	public bool      rand;
	public UfoController()
	{
		maxSpeed = 0.1f;
		shake    = true;
		delay    = 10;
		rand     = true;
	}
	
	public void Start()
	{
		lastShot = (int)Time.time;
	}
	
	public void Update()
	{
		this.Shaking();
		this.Move();
	}
	
	public void Shaking()
	{
		if(!(this.transform.position.y > 26)) {
			red.SetActive(true);
			
			if(this.acc >  maxSpeed)
				this.acc =  maxSpeed;
			
			if(this.acc < -maxSpeed)
				this.acc = -maxSpeed;
			
			// Reversing at 24.5 and 25.5 resets acc to zero, so each half-swing speeds up by 0.04
			// per frame. Because the clamp runs before the add, one frame's move is at most
			// maxSpeed + 0.04, which is 0.14 with the defaults.
			if(this.transform.position.y <= 24.5f) {
				this.shake = true;
				this.acc   = 0;
			}
			
			if(this.transform.position.y >= 25.5f) {
				this.shake = false;
				this.acc   = 0;
			}
			
			if(this.shake) {
				this.acc += 0.04f;
				
				float currentY = this.transform.position.y + this.acc;
				Vector3 pos    = this.transform.position;
				pos.y          = currentY;
				
				this.transform.position = pos;
			}
			else {
				this.acc += 0.04f;
				
				float currentY = this.transform.position.y - this.acc;
				Vector3 pos    = this.transform.position;
				pos.y          = currentY;
				
				this.transform.position = pos;
			}
			
		}
		else {
			red.SetActive(false);
		}
	}
	
	public void Move()
	{
		// Down
		if(!(this.transform.position.y <= 26) && this.down && !this.up) {
			float currentY = this.transform.position.y - 1;
			Vector3 pos    = this.transform.position;
			pos.y          = currentY;
			
			this.transform.position = pos;
			
			this.lastShot = (int)Time.time;
			
			if(this.rand) {
				int currentX = Random.Range(-120, 120);
				Vector3 pos1 = this.transform.position;
				pos1.x       = currentX;
				
				this.transform.position = pos1;
				
				
				int currentZ = Random.Range(0, 120);
				Vector3 pos2 = this.transform.position;
				pos2.z       = currentZ;
				
				this.transform.position = pos2;
				
				this.rand = false;
			}
		}
		else {
			this.down = false;
			
			// rand re-arms only above height 30, so after landing at 26 it stays false until a
			// climb passes 30, giving each descent one random x and z.
			if(!(this.transform.position.y <= 30))
				this.rand = true;
		}

		// Up
		if(!(this.transform.position.y >= 150) && !this.down && this.up) {
			float currentY = this.transform.position.y + 1;
			Vector3 pos    = this.transform.position;
			pos.y          = currentY;
			
			this.transform.position = pos;
		}
		else {
			this.up = false;
		}

		// Descent frames keep resetting lastShot, so this timer counts from the last descent
		// frame; with delay 10, a climb starts once more than 10 seconds have passed and no move
		// is active.
		if(!(Time.time <= delay + lastShot) && !this.down && !this.up) {
			this.up       = true;
			this.lastShot = (int)Time.time;
		}
	}
}
