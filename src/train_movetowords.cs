/*
 * Moves a train 180 units along -z from its start, slowing near the player, and removes it once
 * the player is well past. Once the train has arrived, destroy_enemy runs only while the GUI Mode
 * is 0.
 */
using UnityEngine;

public class train_movetowords : MonoBehaviour {
	
	private Animator anim;
	
	private GameObject player, Spawner;
	
	private Vector3 player_pos;
	
	private float speed = 7f;
	
	private bool is_running;
	
	private Vector3 target_point;
	
	private bool isDestroy;
	float target_dist, player_dist;
	
	private InGameGUI gui_script;
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		
		Spawner = GameObject.Find("Spawner");
		
		set_target_pos();
		
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(gui_script.Mode != 0 && !is_running){
			
			return;
			
		}
		
		
		if(is_running){
			transform.position = Vector3.MoveTowards(transform.position, target_point, speed * Time.deltaTime);
			
			target_dist = Vector3.Distance(target_point, transform.position);
			player_dist = Vector3.Distance(player.transform.position, transform.position);
			
			if(player_dist < 55){
				
				// Starting from 7, the speed falls by 0.02 each frame and stops dropping just
				// under 1.5.
				if(speed >= 1.5f)
					speed = speed - 0.02f;
				
				// Once the spawner's flag_active is set, the train halts within 15 units of the
				// player.
				if(Spawner.GetComponent<enemy_spawner>().flag_active && player_dist < 15){
					speed = 0f;
				}
			}

			
			if(target_dist <= 1){
				
				is_running = false;
				
			}
			
			
			
		}
		
		destroy_enemy();
		
	}
	
	private void destroy_enemy () {
		// Fires when the player is more than 40 units further along z, and the train is removed 4
		// seconds later.
		if((player.transform.position.z - 40) > (transform.position.z) && !isDestroy){
			isDestroy = true;
			if(gameObject != null){
				Destroy(gameObject, 4f);
			}
		}
	}
	
	
	
	public void set_target_pos(){
		target_point = new Vector3(transform.position.x, transform.position.y, transform.position.z - 180);
		is_running = true;
	}
	
}
