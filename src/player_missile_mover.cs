using UnityEngine;

/// <summary>
/// The player's seeking rocket: flies forward, turns toward the Target that WeaponLauncher hands
/// it while there is one, and is removed after life_time seconds.
/// </summary>
public class player_missile_mover : WeaponBase {

	public float speed = 60f;
	public float turn_speed = 5f;
	public float life_time = 4f;

	void Start () {
		Destroy(gameObject, life_time);
	}

	// Update is called once per frame
	void Update () {
		if(Target != null){
			Quaternion dir = Quaternion.LookRotation(Target.transform.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, dir, turn_speed * Time.deltaTime);
		}
		transform.position += transform.forward * speed * Time.deltaTime;
	}
}
