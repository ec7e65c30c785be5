/*
 * Flies a helicopter toward a point ahead of the player, then turns it toward the player and
 * fires, and counts its destruction in GameManager.heli_destroyed. While flying, Update aims at a
 * point 100 units ahead of the player in z and moves 8 units per second. Within 20 units of that
 * point, flying stops for good. After that, the helicopter keeps pace at the player's PlayerMover
 * speed when is_move is set, or otherwise turns slowly and messages the weapon every frame.
 */
using UnityEngine;

public class heli_controller : MonoBehaviour {

	private float heli_speed = 5f;
	private Transform player;
	private bool flying;
	private int my_pos_id = -1;
	
	private int counter;
	private bool need_rotation;
	
	private bool is_destroyed;
	public bool is_move;
	private int total_health;
	
	private Vector3 temp_target;
	private Vector3 temp_start_target;
	
	
	public GameObject weapon;
	
	public GameObject air_strike_explosion;
	
	public int value;

	// Use this for initialization
	void Start () {
		
		temp_start_target = new Vector3(transform.position.x+1f, transform.position.y, transform.position.z);
		heli_speed = 5f;
		flying = true;
		is_move = false;
		total_health = 100;
	}
	
	// Update is called once per frame
	void Update () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		if(flying){
			temp_target = new Vector3(transform.position.x, transform.position.y, player.position.z+100f);
			Quaternion dir = Quaternion.LookRotation(temp_target - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, dir, 0.03f);
			
			transform.Translate(Vector3.forward*8 * Time.deltaTime);
			need_rotation = true;
		}
		else if(need_rotation){

				if(is_move){
					transform.Translate(Vector3.forward * player.GetComponent<PlayerMover>().Speed * Time.deltaTime);
				}
				else{
					Quaternion dir1 = Quaternion.LookRotation(player.position - temp_target);
					transform.rotation = Quaternion.Slerp(transform.rotation, dir1, 0.005f);
					if(weapon != null){
						weapon.SendMessage("start_firing");
					}
				}

		}
		
		// temp_target is refreshed only while flying, so after arrival this distance is measured
		// to the last point or to one set by set_target_pos.
		float dis = Vector3.Distance(transform.position, temp_target);
		if(dis<20f){
			flying = false;
		}
	}
	
	public void explode(){
		
		if(!is_destroyed){
			
			print("explode");
			is_destroyed = true;
			GameManager.heli_destroyed++;
			Destroy(gameObject);
		}
		
	}
	
	public void damage(int damage_amount){
		if(is_destroyed)
			return;
		
		print("damage_amount: " + damage_amount);
		print("total_health: " + total_health);
		total_health = total_health - damage_amount;
		// Health must fall below zero, so with 4-damage bullets the 25th hit leaves 0 and the 26th
		// destroys the helicopter.
		if(total_health < 0 && !is_destroyed){
			is_destroyed = true;
			GameManager.heli_destroyed++;

			
			if(air_strike_explosion != null){
				Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
			}
			Destroy(this.gameObject);
		}
	}
	
	public void set_target_pos(){
		temp_target = new Vector3(transform.position.x, transform.position.y, player.position.z-200f);
	}
	

}
