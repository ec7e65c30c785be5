/*
 * Drives a vehicle by NavMeshAgent toward the object named Target, stops at a random distance and
 * tells its weapon to start firing. damage and explode remove it, leaving a wreck prefab if one is
 * set. is_destroyed makes sure each vehicle adds to GameManager.humvee_destroyed once.
 */
using UnityEngine;

public class humvee_controller : MonoBehaviour {
	
	public GameObject weapon;
	
	private int total_health = 100;
	
	public GameObject destroyed_car;
	public GameObject air_strike_explosion;
	
	private NavMeshAgent agent;
	
	private int my_pos_id = -1;
	
	private int max_start_pos;
	
	private int max_end_pos;
	
	private bool is_moving;
	
	private Vector3 target_point;
	
	private int counter = 0;
	
	private float stopping_distance;
	
	private bool is_destroyed;
	
	// Use this for initialization
	void Start () {
		is_destroyed = false;
		is_moving = true;//initially moving
		
		// Both arguments are ints, so the stopping distance is a whole number from 5 to 14.
		stopping_distance = Random.Range(5, 15);
		
		// Drives toward the Target object, as the soldiers run to it.
		agent = GetComponent<NavMeshAgent>();
		target_point = GameObject.Find("Target").transform.position;
		agent.SetDestination(target_point);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(is_moving)
		{
				counter++;
				// Distance is only checked every fifth frame, so the agent keeps moving between
				// checks.
				if(counter>=5)
				{
					counter = 0;
					
					
					
					float dist = Vector3.Distance(transform.position, target_point);
					
					if(dist<=stopping_distance)
					{
						agent.Stop();
						is_moving = false;
						if(weapon != null)
						{
							// SendMessage invokes start_firing on any component of the weapon
							// object that defines it.
							weapon.SendMessage("start_firing");
						}
					}
					
					
				}
		}
		
	}
	
	public void explode()
	{
		// Guards against a second call, or a call after damage has already destroyed the vehicle.
		if(!is_destroyed){
			is_destroyed = true;
			GameManager.humvee_destroyed++;
			if(destroyed_car !=  null)
			{
				GameObject g = (GameObject)Instantiate(destroyed_car, transform.position, Quaternion.identity);
				g.transform.localEulerAngles = transform.localEulerAngles;
				Destroy(this.gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
	
	public void damage(int damage_amount)
	{
		if(is_destroyed) return;
		
		total_health-=damage_amount;
		// Health must drop below zero: from 100, a hit of 100 leaves 0 and the vehicle survives.
		// Unlike explode, this path also spawns air_strike_explosion when it is set.
		if(total_health<0 && !is_destroyed)
		{
			is_destroyed = true;
			GameManager.humvee_destroyed++;
			if(destroyed_car !=  null)
			{
				GameObject g = (GameObject)Instantiate(destroyed_car, transform.position, Quaternion.identity);
				g.transform.localEulerAngles = transform.localEulerAngles;
				if(air_strike_explosion != null)
				{
					Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
				}
				
				Destroy(this.gameObject);
			}
			else
			{
				if(air_strike_explosion != null)
				{
					Instantiate(air_strike_explosion, transform.position, Quaternion.identity);
				}
				
				Destroy(gameObject);
			}
		}
		
	}
	public void set_spawn_id(int id)
	{
		my_pos_id = id;
	}
}
