/*
 * Drives one enemy soldier: a non-train soldier runs on its NavMesh toward the object named
 * Target, stops within 50 units and then shoots at the player until damage, blasts, an air strike
 * or a train kill it. Awake must build the random end points before Start jitters the spawn x and
 * starts the run. Shooting is an Invoke chain: perform_Shooting starts the Shoot animation,
 * enemy_Shoot fires half a second later and schedules the next perform_Shooting. Health starts at
 * 100, and every kill path sets `is_dead` and destroys the object after a delay.
 */
using UnityEngine;
using System.Collections;

public class enemy_controller : MonoBehaviour {
	private GameObject player;
	private Vector3 player_pos;

	public string[] animations;
	private dest_positions dest_script;
	private bool is_running;
	public Animation anim;
	private int health_value = 100;
	private string current_animation;
	private bool is_dead;
	private Vector3 target_point;

	int counter = 0;

	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;
	bool is_soldier_dead;
	public GameObject blood_prefab;
	public Transform blood_ins_pos;
	[HideInInspector]
	public int my_pos_id = -1;
	public bool is_train_prefeb;

	int bullet_count=0;
	public GameObject air_strike_explosion;

	InGameGUI gui_script;
	public Animator anim_animator;
	bool isActive;
	bool isDestroy;
	Vector3[] move_end_positions;
	private int total_num_of_enemy_pos;
	int value_rand;
	// Use this for initialization
	void Awake(){
		if(!is_train_prefeb)
		{
			total_num_of_enemy_pos = 10;
			set_enemy_move_end_position();
		}

	}
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		if(GetComponent<Animator>() != null){
			anim_animator = GetComponent<Animator>();
		}
		if(!is_train_prefeb){
			set_enemy_generate_position();
		}
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();

	}
	// Update is called once per frame
	void Update () {
		// While dead or outside GUI Mode 0, a standing soldier halts its agent and cancels the
		// pending shot cycle; a soldier still running skips this and keeps moving.
		if(is_dead || gui_script.Mode != 0){
			if(!is_running)
			{
				if(!is_train_prefeb){
					if(gameObject.GetComponent<NavMeshAgent>().enabled)
						gameObject.GetComponent<NavMeshAgent>().Stop();
				}
				CancelInvoke("perform_Shooting");
				return;
			}
		}
		enemy_shoot_active_area();

		player_pos = player.transform.position;

		if(is_running){

			gameObject.GetComponent<NavMeshAgent>().SetDestination(GameObject.Find("Target").transform.position);
			transform.LookAt(new Vector3(transform.position.x,transform.position.y,GameObject.Find("Target").transform.position.z));	

			float dist = Vector3.Distance(GameObject.Find("Target").transform.position, transform.position);
			// Coming within 50 units of Target ends the run and starts the shooting chain
			// directly.
			if(dist <= 50){
				is_running = false;
				anim_animator.SetBool("Run", false);
				if(!is_dead || gui_script.Mode == 0)
				{
					perform_Shooting();
				}
			}

		}else{
			transform.LookAt (player_pos);
		}

		destroy_enemy();
	}
	void perform_Shooting(){
		if(is_dead) return;
		
		anim_animator.SetBool("Shoot", true);
		Invoke("enemy_Shoot",0.5f);
	}

	void enemy_Shoot(){
		if(is_dead || gui_script.Mode != 0){return;}
		GameObject bullet_obj = Instantiate(bullet_prefab,bullet_fire_pos.position, Quaternion.identity) as GameObject;
		enemy_bullet_mover bullet_mover = bullet_obj.GetComponent<enemy_bullet_mover>();

		// Integer Random.Range excludes its maximum, so this misses by 4 to 6 on x and 0 to 2 on
		// y; every even-numbered shot is then aimed exactly at the player.
		bullet_mover.target = new Vector3(player_pos.x + Random.Range(4,7),player_pos.y + Random.Range(0,3), player_pos.z);
		bullet_count++;
		if(bullet_count%2 == 0){
			bullet_mover.target = player_pos;
		}
		StartCoroutine(Stop_Shooting());
		// Re-arms the loop; CancelInvoke on perform_Shooting stops it, and a shot already waiting
		// in enemy_Shoot is dropped by its `is_dead` and Mode check.
		Invoke("perform_Shooting",Random.Range(1.5f,2f));	
	}
	public IEnumerator Stop_Shooting(){
		yield return new WaitForSeconds(1);
		anim_animator.SetBool("Shoot", false);
	}

	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Bullet")){
			Damage damage = other.gameObject.GetComponent<Damage>();
			if(damage != null){
				health_value = health_value - damage.Damage;
				// A hit above 80 counts as a blast: every other enemy_soldier receives explode
				// with this position and loses 100 health if within 15 units.
				if(damage.Damage > 80)
				{
					var enemy_soldier = GameObject.FindGameObjectsWithTag("enemy_soldier");
					if(enemy_soldier.Length > 0)
					{
						foreach (GameObject enemy in enemy_soldier) {
							if(enemy != null && enemy != this.gameObject){
								enemy.SendMessage("explode",transform.position);
							}
						}
					}
				}
			}else{
				// A Bullet without a Damage component costs the full starting 100 health.
				health_value = health_value - 100;
			}

			Instantiate(blood_prefab,blood_ins_pos.position, Quaternion.identity);

			if(health_value <= 0 && !is_soldier_dead){
				is_running = false;
				is_dead = true;
				// Random.Range is drawn twice, so Die plays with chance 1/3, Die1 with 2/9 and
				// Die2 with 4/9.
				if(Random.Range(0,3) == 1){
					anim_animator.SetBool("Die",true);
				}else if(Random.Range(0,3) == 2){
					anim_animator.SetBool("Die1",true);
				}else{
					anim_animator.SetBool("Die2",true);
				}
				BoxCollider col = gameObject.GetComponent<BoxCollider>();
				col.enabled = false;
				transform.localEulerAngles = new Vector3(0.0f,transform.localEulerAngles.y,transform.localEulerAngles.z);
				is_soldier_dead = true;
				GameManager.soldier_killed++;
				Destroy(gameObject,4);
				// Tells the killing bullet to run its Active handler.
				other.gameObject.SendMessage("Active");
			}
		}
		// Train_Killer contact kills without checking `is_soldier_dead` or counting a kill, sinks
		// the body 2 units and removes it after 3 seconds.
		if(other.name == "Train_Killer"){
			gameObject.GetComponent<NavMeshAgent>().enabled = false;
			is_running = false;
			is_dead = true;
			health_value = health_value - 1000;
			
			anim_animator.SetBool("Train",true);
			transform.position -= new Vector3(0,2f,0);
			Destroy(gameObject,3);
		}
	}

	public void damage(){
		if(!is_soldier_dead){
			// A fixed 20 per call, so five calls kill a full-health soldier.
			health_value = health_value - 20;

			Instantiate(blood_prefab,blood_ins_pos.position, Quaternion.identity);

			if(health_value <= 0){
				is_running = false;
				is_dead = true;
				anim_animator.SetBool("Die",true);

				BoxCollider col = gameObject.GetComponent<BoxCollider>();
				col.enabled = false;

				is_soldier_dead = true;
				GameManager.soldier_killed++;
				Destroy(gameObject,4);
			}
		}
	}

	public void explode(Vector3 point){
		if(!is_soldier_dead)
		{
			float dist = Vector3.Distance(transform.position,point);
			if(dist <= 15)
			{
				health_value = health_value - 100;
				Instantiate(blood_prefab,blood_ins_pos.position, Quaternion.identity);
				if(health_value <= 0){
					is_running = false;
					is_dead = true;
					if(Random.Range(0,3) == 1){
						anim_animator.SetBool("Die",true);
					}else if(Random.Range(0,3) == 2){
						anim_animator.SetBool("Die1",true);
					}else{
						anim_animator.SetBool("Die2",true);
					}
					BoxCollider col = gameObject.GetComponent<BoxCollider>();
					col.enabled = false;
					GameManager.soldier_killed++;
					is_soldier_dead = true;
					Destroy(gameObject,4);
				}
			}
		}
	}

	public void die_with_air_strike(){
		print("die_with_air_strike");
		if(!is_soldier_dead){
			// 1000 always exceeds the 100 starting health, so one call kills.
			health_value = health_value - 1000;
			Instantiate(blood_prefab,blood_ins_pos.position, Quaternion.identity);
			if(health_value <= 0){
				is_running = false;
				is_dead = true;
				if(Random.Range(0,3) == 1){
					anim_animator.SetBool("Die",true);
				}else if(Random.Range(0,3) == 2){
					anim_animator.SetBool("Die1",true);
				}else{
					anim_animator.SetBool("Die2",true);
				}

				BoxCollider col = gameObject.GetComponent<BoxCollider>();
				col.enabled = false;

				is_soldier_dead = true;
				GameManager.soldier_killed++;
				if(air_strike_explosion != null){
					Instantiate(air_strike_explosion,transform.position,Quaternion.identity);
				}
				Destroy(gameObject,4);
			}
		}
	}

	public void my_spawn_id(int id){
		my_pos_id = id;
	}

	void enemy_shoot_active_area(){
		if(gui_script.Mode == 0)
		{
			// Active zone: the enemy is 0 to 70 units ahead of the player on z, or less than 5
			// units behind.
			if(transform.position.z > player.transform.position.z && transform.position.z-70 < player.transform.position.z
				|| transform.position.z+5 > player.transform.position.z && transform.position.z < player.transform.position.z)
			{

				// `isActive` is not cleared in this class, so this check starts the chain only on
				// the first entry; leaving the zone cancels the pending cycle.
				if(!isActive)
				{
					isActive = true;
					perform_Shooting();
				}
			}else{
				CancelInvoke("perform_Shooting");
			}
		}
	}
	void set_enemy_generate_position(){
		transform.position = new Vector3(Random.Range(transform.position.x-2, transform.position.x+2),transform.position.y,transform.position.z);
		Enemy_movetowords();
	}
	void Enemy_movetowords()
	{
		// Needs `move_end_positions` from Awake and `anim_animator` from Start.
		value_rand = Random.Range(0,total_num_of_enemy_pos);
		target_point = move_end_positions[value_rand];
		is_running = true;
		anim_animator.SetBool("Run", true);
	}
	void destroy_enemy(){
		// Once the player is over 10 units past this enemy on z, it is destroyed after 4 seconds;
		// `isDestroy` stops the request repeating every frame.
		if(player.transform.position.z-10 > transform.position.z && !isDestroy)
		{
			isDestroy = true;
			if(gameObject != null){
				Destroy(gameObject,4);
			}
		}
	}
	public void set_enemy_move_end_position(){
		move_end_positions = new Vector3[total_num_of_enemy_pos];
		for (int i = 0; i < total_num_of_enemy_pos; i++) {
			// Ten points within 2.5 units on x and 20 to 40 units behind on z, at the same height.
			move_end_positions[i] = new Vector3(Random.Range(transform.position.x-2.5f, transform.position.x+2.5f),transform.position.y,Random.Range(transform.position.z-20, transform.position.z-40));
		}
	}
}
