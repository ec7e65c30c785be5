/*
 * Tracks kill counts for the current level and decides when the level ends. Awake reads this
 * level's soldier and helicopter quotas from LevelManager using the static level_no, and Start
 * zeroes the static counters that other scripts raise. Once both quotas are met, Update marks a
 * win and sets the spawner's flag_active. When no enemy_soldier object remains, it queues
 * Game_Complete. A win and player_dead both lead to call_game_end.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static int level_no;
	public static bool waves_completed;
	public static int humvee_destroyed;
	public static int soldier_killed;
	
	
	private int max_soldier;
	
	GameObject Spawner;
	
	private bool game_end_called;
	public bool is_game_status;
	
	private LevelManager level_manager;
	private enemy_spawner spawn_manager;
	
	private int max_heli;
	public static int heli_destroyed;
	
	private bool is_game_end;
	
	public Material skybox1, skybox2, skybox3;
	
	void Awake(){
		spawn_manager = GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<enemy_spawner>();
		level_manager = GameObject.FindGameObjectWithTag("level_manager").GetComponent<LevelManager>();
		// Both tables are indexed directly by level_no, so each needs an entry at that index.
		max_heli = level_manager.number_of_helis[level_no];
		max_soldier = level_manager.number_of_enemies[level_no];
	}

	// Use this for initialization
	void Start () {
		heli_destroyed = 0;
		soldier_killed = 0;
		humvee_destroyed = 0;
		
		is_game_end = false;
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(level_no > 15){
			RenderSettings.skybox = skybox2;
		}
		else{
			RenderSettings.skybox = skybox1;
		}
		
		if(is_game_end){
			return;
		}
		
		
		if(soldier_killed >= max_soldier && heli_destroyed >= max_heli){
			is_game_status = true;
			spawn_manager.flag_active = true;
			if(GameObject.FindGameObjectWithTag("enemy_soldier") == null){
				// Queued once: is_game_end stops this check while the completion waits.
				is_game_end = true;
				Invoke("Game_Complete", 1.5f);
			}
		}
		else{
			
		}
		
	}
	
	public void Game_Complete () {
		
		GameObject gui_obj = GameObject.FindGameObjectWithTag("ingamegui");
		gui_obj.SendMessage("call_game_end");
		Time.timeScale = 0;
		is_game_end = true;
	}
	
	
	
	public void call_game_end(){
		
		// game_end_called makes any later call do nothing, so game_is_ended carries whichever
		// is_game_status was set first, for example a win followed by player_dead.
		if(!game_end_called){
			game_end_called = true;
			gameObject.SendMessage("game_is_ended", is_game_status);
		}
	
	}
	
	public void player_dead(){
		is_game_status = false;

		call_game_end();

	}
}
