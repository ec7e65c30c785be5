/*
 * Moves an air-strike object from a tagged start point 300 units along world Z, then kills
 * enemies. Start places it and schedules make_runable after 1.5 seconds. Update moves it only
 * after that, and on its first moving frame starts destroy_all_enemies once. The object destroys
 * itself after 8 seconds whether or not a player was found.
 */
using UnityEngine;
using System.Collections;

public class air_strike_movement : MonoBehaviour {

	Transform player_trans;
	Transform start_pos_go;
	Vector3 final_pos;

	bool can_move = false;
	bool call_destruction = false;

	// Use this for initialization
	void Start () {
	
		if (GameObject.FindGameObjectWithTag ("Player")) {
		
			player_trans = GameObject.FindGameObjectWithTag ("Player").transform;
			
			start_pos_go = GameObject.FindGameObjectWithTag ("air_strike_start_pos").transform;
			
			// The target is offset along world Z, not along the start point's facing.
			final_pos = new Vector3 (start_pos_go.position.x,start_pos_go.position.y,start_pos_go.position.z+300);
			
			transform.position = start_pos_go.position;
			
			transform.rotation = start_pos_go.rotation;
			
			if(Camera.main != null){
				Camera.main.SendMessage("play_air_strike_sound");
			}

			Invoke ("make_runable", 1.5f);
			
			Destroy (gameObject, 8.0f);
		} else {
		
		
			Debug.Log ("Player not found");
			
			Destroy (gameObject, 8.0f);
		
		}
	}
	
	// Update is called once per frame
	void Update () {
	

		if (!can_move )
			return;


		if (player_trans != null) {
		
			// At 120 units per second the 300 units take 2.5 seconds.
			transform.position = Vector3.MoveTowards (transform.position, 
			                                          final_pos, 
			                                          120 * Time.deltaTime);
		
		
		
			if(!call_destruction){
				// Set before starting the coroutine so it runs only once.
				call_destruction = true;
				StartCoroutine(destroy_all_enemies());
			
			
			}
		
		
		
		}
	
	}


	public void make_runable(){
	
		can_move = true;
	
	
	}
	
	public IEnumerator destroy_all_enemies(){
	
			GameObject[] enemy_soldiers = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		
		if (enemy_soldiers.Length > 0) {
			foreach (GameObject enemy_obj in enemy_soldiers) {
			
				// Soldiers destroyed during the earlier waits are skipped.
				if(enemy_obj != null){
				
					enemy_obj.SendMessage("die_with_air_strike");
				
				}
			
				// Soldiers are hit one per 0.1 seconds, so 10 soldiers take about a second before
				// the "Enemy" pass.
				yield return new WaitForSeconds (0.1f);
			
			}
		}
		
		GameObject[] enemy_infantry = GameObject.FindGameObjectsWithTag ("Enemy");
		
		if (enemy_infantry.Length > 0) {
		
		
			foreach(GameObject bigger_objects in enemy_infantry){
			
				// All "Enemy" objects get 1000 damage in the same frame, with no delay.
				bigger_objects.SendMessage("damage",1000);
		
			}
		
		}
	
	
	
	}
	
	
}
