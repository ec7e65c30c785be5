/*
 * Turns this object toward the Player-tagged object each frame and, while the in-game GUI's Mode
 * is 0, spawns projectiles aimed near the player. Firing starts once the player is within
 * min_distance of the root, or when start_firing is called. After that, shoot runs every frame,
 * gated by a fire_rate cooldown. With has_rocket set, a coin toss picks bullets or rockets, and
 * can_fire_change tosses again after 50 bullets or 1 rocket.
 */
using UnityEngine;

public class enemy_weapon_controller : MonoBehaviour {
	public float fire_rate = 0.04f;
	private Transform player;
	private Vector3 player_pos;
	private int counter = 0;
	private bool can_fire = false;
	private float next_fire_time;
	public float min_distance =0;
	public GameObject bullet_prefab;
	public Transform bullet_pos;
	
	public bool has_rocket;
	private float simple_fire_rate;
	private float rocket_fire_rate;
	public GameObject rocket_prefab;
	private bool  fire_rocket_on = false;
	private int number_of_fire = 0;
	private InGameGUI gui_script;
	void Start () {
		if(has_rocket){

			simple_fire_rate = fire_rate;
			rocket_fire_rate = 3.0f;
			
			// The integer Random.Range excludes its maximum, so toss is 0 or 1, each half the
			// time.
			int toss = Random.Range (0, 2);
			switch(toss){
				
			case 0:
				fire_rocket_on = false;
				fire_rate = simple_fire_rate;
				break;
			case 1:
				fire_rocket_on = true;
				fire_rate = rocket_fire_rate;
				break;
				
			}

		}
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>(); 
	}
	
	void  Update (){
		if(gui_script.Mode!=0) return;
		player = GameObject.FindGameObjectWithTag("Player").transform;
		player_pos = player.position;
		transform.LookAt(player_pos);
		
		if (!can_fire) {
			counter++;
			// While not yet firing, the distance is only checked on every fifth frame.
			if(counter>=5){
			counter=0;
			float d = Vector3.Distance(player.position, transform.root.position);
			if(d<min_distance){
				can_fire  = true;
			}
			}
		}
		else{
			shoot();
		}
	}

	public void shoot()
	{
		if(!has_rocket){
		// With fire_rate 0.04 and the last shot at t=10.00, the next shot needs Time.time above
		// 10.04.
		if(Time.time > next_fire_time + fire_rate) {
			next_fire_time = Time.time;
			GameObject g = Instantiate(bullet_prefab, bullet_pos.position, Quaternion.identity) as GameObject;
			enemy_bullet_mover b = g.GetComponent<enemy_bullet_mover>();
			// Integer Random.Range(0,4) adds 0 to 3 whole units to x and y, while z stays on the
			// player.
			b.target = new Vector3(player_pos.x+Random.Range (0,4) , player_pos.y+Random.Range (0,4), player_pos.z);
		}
		}
		else {
				
			if(!fire_rocket_on)
			{
				if(Time.time > next_fire_time + fire_rate) {
					next_fire_time = Time.time;
					GameObject g = Instantiate(bullet_prefab, bullet_pos.position, Quaternion.identity) as GameObject;
					enemy_bullet_mover b = g.GetComponent<enemy_bullet_mover>();
					b.target = new Vector3(player_pos.x+Random.Range (0,4) , player_pos.y+Random.Range (0,4), player_pos.z);
					number_of_fire++;
					can_fire_change(50);
				}
			}
			else
			{
				if(Time.time > next_fire_time + fire_rate) {
					next_fire_time = Time.time;
					GameObject g = Instantiate(rocket_prefab, bullet_pos.position, Quaternion.identity) as GameObject;
					enemy_bullet_mover b = g.GetComponent<enemy_bullet_mover>();
					b.target = new Vector3(player_pos.x+Random.Range (0,4) , player_pos.y+Random.Range (0,4), player_pos.z);
					g.transform.LookAt(b.target);
					number_of_fire++;
					can_fire_change(1);
				}
			}
	
		}
	}	
	public void start_firing()
	{
		can_fire =true;
	}
	

	
	public void  can_fire_change (int max){
		
		// number_of_fire counts shots since the last toss; with max 50, the 50th bullet triggers a
		// new toss, which may keep the same mode.
		if(number_of_fire>=max){
			number_of_fire = 0;
						int toss = Random.Range (0, 2);
						switch(toss){
							
						case 0:
							fire_rocket_on = false;
							fire_rate = simple_fire_rate;
							break;
						case 1:
							fire_rocket_on = true;
							fire_rate = rocket_fire_rate;
							break;
							
						}
		}
	}
}
