/*
 * Schedules enemies while the GUI is in Mode 0: soldier waves, trains and helicopters each have a
 * left and a right timer. A timer that fires stores a spawn position relative to the player and
 * sets a flag that a later frame acts on. Soldiers arrive one per frame from a five-slot position
 * table; trains and helis arrive one per turn, with helis capped by the level's LevelManager
 * count. Setting `flag_active` stops all of this and places a single flag ahead of the player.
 */
using UnityEngine;
using System;

public class enemy_spawner : MonoBehaviour {
	private LevelManager level_manager;
	private int level_no;

	// variables for enemy soldiers
	public GameObject enemy_soldier_prefab;
	public Vector3[] arrayOfTransforms;
	public GameObject player;
	private bool can_gen_enemies;
	private int number_to_generate;
	private int start_rand;
	public int[] max_number_of_waves;
	private int max_of_wave;
	private InGameGUI gui_script;
	private GameObject spawned_soldier;
	private float timer_left_enemy_soldier;
	private float timer_right_enemy_soldier;
	private int total_num_of_enemy_pos = 5;

	// variables for enemy trains
	public GameObject train_prefab;
	public int number_of_total_train;
	public Vector3 start_tain_positions;
	private int train_generated;
	private bool can_gen_train;
	private bool is_train;
	private float timer_left_train;
	private float timer_right_train;

	// variables for enemy gunship rockets
	public GameObject heli_prefab;
	private GameObject instatiate_prf_heli;
	public int number_of_total_heli;
	public Vector3 start_heli_positions;
	private int heli_generated;
	private bool can_gen_heli;
	private bool is_heli;
	public static int max_rockets;
	private float timer_left_heli;
	private float timer_right_heli;

	private bool is_left_heli;
	private bool is_right_heli;

	// variables for avenging falg
	public GameObject flag_prefab;
	public bool flag_active;
	public Vector3 start_flag_positions;
	private bool can_gen_flag;

	void Awake(){
		level_no = GameManager.level_no;
		// Level 0 is treated as level 1, which also selects the number_of_helis entry.
		if(level_no == 0){
			level_no = 1;
		}
		level_manager = GameObject.FindGameObjectWithTag("level_manager").GetComponent<LevelManager>();
		number_of_total_heli = level_manager.number_of_helis[level_no];

		// One rocket more than the helis; the GUI receives this level total before saved missiles
		// are added below, so 2 helis and 3 saved give the GUI 3 and `max_rockets` 6.
		max_rockets = number_of_total_heli+1;

		// First soldier waves come after 3 and 7 seconds, trains after 20 and 35, helis after 40
		// and 60.
		timer_left_enemy_soldier = Time.time+3;
		timer_right_enemy_soldier = Time.time+7;
		timer_left_train = Time.time+20;
		timer_right_train = Time.time+35;
		timer_left_heli = Time.time+40;
		timer_right_heli = Time.time+60;

		if(!PlayerPrefs.HasKey("saved_missiles")){
			PlayerPrefs.SetInt("saved_missiles",0);
		}
		if(GameObject.FindGameObjectWithTag("ingamegui") != null)
		{
			gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
			gui_script.total_level_rockets = max_rockets;
		}else{
			Debug.Log("enemy spawner::: issue in finding ingamegui script");
		}
		int saved_missiles = PlayerPrefs.GetInt("saved_missiles",0);
		max_rockets = saved_missiles+max_rockets;
	}
	// Use this for initialization
	void Start () {
		can_gen_enemies = false;
		can_gen_train = false;
		flag_active = false;

		if(GameObject.FindGameObjectWithTag("Player")){
			player = GameObject.FindGameObjectWithTag("Player");
		}
		
		// With no helis, the next heli turn finds the cap already reached and only clears the
		// flag, so none is made.
		if(number_of_total_heli > 0){
			can_gen_heli=false;
		}else{
			can_gen_heli = true;
		}

		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
	}
	
	// Update is called once per frame
	void Update () {
		if(gui_script.Mode != 0) {return;} // only generate enemies in shooting mode

		if(!flag_active){
			if(!can_gen_enemies)
			{
				// Both sides share `number_to_generate` and the slot table, so if both timers pass
				// in one frame the right side's values replace the left's.
				if(timer_left_enemy_soldier<Time.time){
					timer_left_enemy_soldier = Time.time+35;
					// Wave size by level: below 2 gives 2, below 6 gives 3, below 10 gives 4,
					// otherwise 6.
					if(level_no < 2){
						number_to_generate = 2;
					}else if(level_no < 6){
						number_to_generate = 3;
					}else if(level_no < 10){
						number_to_generate = 4;
					}else{
						number_to_generate = 6;
					}
					start_rand = UnityEngine.Random.Range(0,total_num_of_enemy_pos);
					
					can_gen_enemies = true;
					set_Enemy_Soldier_pos_left();
				}
				if(timer_right_enemy_soldier<Time.time){
					timer_right_enemy_soldier = Time.time+45;
					if(level_no < 2){
						number_to_generate = 2;
					}else if(level_no < 6){
						number_to_generate = 3;
					}else if(level_no < 10){
						number_to_generate = 4;
					}else{
						number_to_generate = 6;
					}
					start_rand = UnityEngine.Random.Range(0,total_num_of_enemy_pos);
					
					can_gen_enemies = true;
					set_Enemy_Soldier_pos_right();
				}
			}
			else if(number_to_generate > 0)
			{
				// Spawns one soldier per frame from consecutive slots, wrapping after slot 4;
				// starting at 3, a wave of 4 uses slots 3, 4, 0 and 1, and a wave of 6 revisits
				// its first slot.
				spawned_soldier = (GameObject)Instantiate(enemy_soldier_prefab,arrayOfTransforms[start_rand], Quaternion.identity);
				spawned_soldier.SendMessage("my_spawn_id",start_rand);
				start_rand++;
				number_to_generate--;
				if(start_rand >= total_num_of_enemy_pos){
					start_rand = 0;
				}
			}else
			{
				// The wave is finished, so the timers can start the next one.
				can_gen_enemies = false;
			}

			if(!can_gen_train)
			{
				if(timer_left_train<Time.time)
				{
					timer_left_train = Time.time+60;
					set_train_pos_left();
					can_gen_train =true;
				}
				if(timer_right_train<Time.time)
				{
					timer_right_train = Time.time+80;
					set_train_pos_right();
					can_gen_train = true;
				}
			}
			else{
				// Builds the train one frame after a timer fired; if both fired together, the
				// right position is used and only one train comes.
				make_train();
				can_gen_train = false;
			}

			if(!can_gen_heli)
			{
				if(timer_left_heli<Time.time)
				{
					timer_left_heli = Time.time+25;
					set_heli_pos_left();
					can_gen_heli =true;
				}
				if(timer_right_heli<Time.time)
				{
					timer_right_heli = Time.time+40;
					set_heli_pos_right();
					can_gen_heli = true;
				}
			}
			else{
				// Each heli turn counts toward `number_of_total_heli`; the left timer repeats
				// every 25 seconds and the right every 40.
				if(heli_generated<number_of_total_heli){
					make_heli();
					heli_generated++;
				}
				can_gen_heli = false;
			}
		}else{
			if(!can_gen_flag)
			{
				// `can_gen_flag` is never reset here, so the spawner makes only one flag.
				flag_active = true;
				can_gen_flag = true;
				make_flag();
			}
		}
	}

	public void set_Enemy_Soldier_pos_left()
	{
		arrayOfTransforms = new Vector3[total_num_of_enemy_pos];
		for (int i = 0; i < total_num_of_enemy_pos; i++) {
			// Each slot sits beside one of two spawn objects at random, 2.1 below the player and
			// 80 ahead plus 5 per slot, so the five slots span 80 to 100 units ahead.
			if(UnityEngine.Random.Range(0,2) == 1)
			{
				arrayOfTransforms[i] = new Vector3(GameObject.Find("Train_1_Spawnpos").transform.position.x-4.0f,player.transform.position.y-2.1f,player.transform.position.z+80+(i*5));
			}else{
				arrayOfTransforms[i] = new Vector3(GameObject.Find("Train_2_spawnpos").transform.position.x+4.0f,player.transform.position.y-2.1f,player.transform.position.z+80+(i*5));
			}

		}
	}

	public void set_Enemy_Soldier_pos_right()
	{
		arrayOfTransforms = new Vector3[total_num_of_enemy_pos];
		for (int i = 0; i < total_num_of_enemy_pos; i++) {
			if(UnityEngine.Random.Range(0,2) == 1)
			{
				// Same layout as the left variant, but offset 6 units in the opposite direction
				// from each spawn object.
				arrayOfTransforms[i] = new Vector3(GameObject.Find("Train_1_Spawnpos").transform.position.x+6.0f,player.transform.position.y-2.1f,player.transform.position.z+80+(i*5));
			}else{
				arrayOfTransforms[i] = new Vector3(GameObject.Find("Train_2_spawnpos").transform.position.x-6.0f,player.transform.position.y-2.1f,player.transform.position.z+80+(i*5));
			}
		}
	}

	public void make_train()
	{
		if(train_prefab!=null){
			Instantiate(train_prefab,start_tain_positions,Quaternion.identity);
		}
	}
	public void make_heli()
	{
		if(heli_prefab!=null){
			// With one heli already up, the new one enters on the side opposite that heli's value;
			// with two or more, no new one is created and the turn is not counted.
			if(GameObject.Find("heli"))
			{
				heli_controller[] heli_script = FindObjectsOfType<heli_controller>();
				int heli_count = heli_script.Length;
				if(heli_count < 2)
				{
				
				if(GameObject.Find("heli").GetComponent<heli_controller>().value == 0){
					set_heli_pos_right();
					instatiate_prf_heli = (GameObject)Instantiate(heli_prefab,start_heli_positions,Quaternion.identity);
				}
				else if(GameObject.Find("heli").GetComponent<heli_controller>().value == 1){
					set_heli_pos_left();
					instatiate_prf_heli = (GameObject)Instantiate(heli_prefab,start_heli_positions,Quaternion.identity);
				}
				}
				else
				{
					// No heli is made, so this turn's slot is not counted against the cap.
					heli_generated--;
					return;
				}
			}else
			{
				instatiate_prf_heli = (GameObject)Instantiate(heli_prefab,start_heli_positions,Quaternion.identity);
			}
			// Named heli so the GameObject.Find checks above see it on later turns.
			instatiate_prf_heli.name = "heli";

			if(is_left_heli)
			{
				instatiate_prf_heli.GetComponent<heli_controller>().value = 0;
				is_left_heli = false;
			}

			if(is_right_heli)
			{
				is_right_heli = false;
				// Right-side helis get x scale -1 to mirror them and value 1; left ones get value
				// 0, which a later make_heli reads.
				instatiate_prf_heli.transform.localScale = new Vector3(-1f,instatiate_prf_heli.transform.localScale.y,instatiate_prf_heli.transform.localScale.z);
				instatiate_prf_heli.GetComponent<heli_controller>().value = 1;
			}
			print("invoke heli after ");
		}
	}

	public void make_flag()
	{
		print("make flag");
		if(flag_prefab!=null){
			set_flag_pos();
			Instantiate(flag_prefab,start_flag_positions,Quaternion.identity);
		}
	}

	public void set_train_pos_left(){
		// Trains start at the spawn object's x, 4 above and 130 ahead of the player.
		start_tain_positions = new Vector3(GameObject.Find("Train_1_Spawnpos").transform.position.x,player.transform.position.y+4,player.transform.position.z+130);
	}
	public void set_train_pos_right(){
		start_tain_positions = new Vector3(GameObject.Find("Train_2_spawnpos").transform.position.x,player.transform.position.y+4,player.transform.position.z+130);
	}

	public void set_heli_pos_left()
	{
		// Helis start about 80 units to the side, 10 up and 260 ahead; the side flags tell
		// make_heli which value to set.
		start_heli_positions = new Vector3(player.transform.position.x-80.1f,player.transform.position.y+10,player.transform.position.z+260);
		is_left_heli = true;
		is_right_heli = false;
	}
	public void set_heli_pos_right()
	{
		print("set_heli_pos_right");
		start_heli_positions = new Vector3(player.transform.position.x+80.2f,player.transform.position.y+10,player.transform.position.z+260);
		is_right_heli = true;
		is_left_heli = false;
	}

	public void Rest_timer_enemy()
	{
		Debug.Log("reser timer enemy");
		// Pushes the next soldier waves to 5 and 8 seconds from now; store_item_controller sends
		// this after an air strike.
		timer_left_enemy_soldier = Time.time+5;
		timer_right_enemy_soldier = Time.time+8;
	}

	public void set_flag_pos()
	{
		// The flag goes 60 units ahead of the player.
		start_flag_positions = new Vector3(player.transform.position.x,player.transform.position.y,player.transform.position.z+60);
	}
}
