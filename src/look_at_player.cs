using UnityEngine;

public class look_at_player : MonoBehaviour {
	
	private Transform player;
	// Use this for initialization
	void Start () {
		// Looked up once in Start, so a Player that spawns later is not found.
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion toRotation = Quaternion.LookRotation(player.position - transform.position);
		// Each frame covers 10% of the remaining angle, so the turn is smooth and slows near the
		// target, with the speed tied to frame rate.
		transform.rotation = Quaternion.Slerp(transform.rotation, toRotation, 0.1f);
	}
}
