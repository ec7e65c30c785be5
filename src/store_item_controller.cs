/*
 * Keeps the air strike, medic pack and shield counts in PlayerPrefs, shows them through InGameGUI,
 * and spends them. An air strike spawns a jet beside the player and delays soldier waves; a medic
 * kit sends use_medic_kit to the player.
 */
using UnityEngine;

public class store_item_controller : MonoBehaviour {

	private GameObject player;
	private InGameGUI gui_script;

	public GameObject jet;
	private int air_strike_count;
	private bool can_bombar;
	private int medic_pack_count;
	private int shield_count;

	void Awake(){
		// Seeds first-run defaults of one air strike, one medic pack and no shields before Start
		// reads them.
		set_player_prefs();
	}
	// Use this for initialization
	void Start () {
		// Runs before `gui_script` is found, so its GUI update is skipped and set_gui_values is
		// called just after.
		calculate_variable_values();
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		set_gui_values();
		can_bombar = true;
		if(GameObject.FindGameObjectWithTag("Player")){
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}

	public void set_player_prefs(){
		if(!PlayerPrefs.HasKey("air_strike_count")){
			PlayerPrefs.SetInt("air_strike_count",1);
		}
		if(!PlayerPrefs.HasKey("medic_pack_count")){
			PlayerPrefs.SetInt("medic_pack_count",1);
		}
		if(!PlayerPrefs.HasKey("shield_count")){
			PlayerPrefs.SetInt("shield_count",0);
		}
	}

	public void calculate_variable_values(){
		air_strike_count = PlayerPrefs.GetInt("air_strike_count");
		medic_pack_count = PlayerPrefs.GetInt("medic_pack_count");
		shield_count = PlayerPrefs.GetInt("shield_count");
		if(gui_script != null){
			set_gui_values();
		}
	}

	public void set_gui_values(){
		gui_script.set_items_gui_values(air_strike_count,medic_pack_count,shield_count);
	}

	public void bombard_enemies(){
		if(air_strike_count > 0)
		{
			Vector3 player_pos = Vector3.zero;
			// The position falls back from the Player to the main camera, then to the origin.
			if(GameObject.FindGameObjectWithTag("Player") != null)
			{
				player_pos = GameObject.FindGameObjectWithTag("Player").transform.position;
			}
			else if(Camera.main != null){
				player_pos = Camera.main.transform.position;
			}
			// The jet appears 10 units left of and 2 below that point, facing it.
			GameObject jet_obj = Instantiate(jet,new Vector3(player_pos.x-10f,player_pos.y-2f,player_pos.z),Quaternion.identity) as GameObject;
			jet_obj.transform.LookAt(player_pos);

			consume_air_strike();
		}
	}

	public void consume_air_strike(){
		if(air_strike_count > 0){
			air_strike_count = air_strike_count - 1;
			PlayerPrefs.SetInt("air_strike_count",air_strike_count);

			GameObject enemy_spawner = GameObject.FindGameObjectWithTag("enemy_spawner");
			// Restarts the spawner's soldier timers, so waves pause after the strike.
			enemy_spawner.SendMessage("Rest_timer_enemy");
		}
		set_gui_values();
	}

	public void use_medic_kit(){
		if(player != null){
			if(medic_pack_count > 0){
				player.SendMessage("use_medic_kit");

				medic_pack_count = medic_pack_count-1;
				PlayerPrefs.SetInt("medic_pack_count",medic_pack_count);
				set_gui_values();
			}
		}
	}
}
