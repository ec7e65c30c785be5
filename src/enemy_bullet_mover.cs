/*
 * Moves an enemy shot toward `target` at 100 units per second and destroys it on arrival; touching
 * the Player sends `make_damage`, and rockets also send `Active`.
 */
using UnityEngine;

public class enemy_bullet_mover : MonoBehaviour {
	[HideInInspector]
	public Vector3 target;
	public bool is_rocket;
	public float damage=2f;

	// Use this for initialization
	void Start () {
		if(!is_rocket){
			define_damage();	
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(target != Vector3.zero)
		{
			if(transform.position == target)
			{
				if(is_rocket){
					gameObject.SendMessage("Active");
				}
				Destroy(gameObject);
			}
			else{
				transform.position = Vector3.MoveTowards(transform.position,target,100*Time.deltaTime);
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Player"))
		{
			other.SendMessage("make_damage",damage);	
			
			if(is_rocket)
			{
				gameObject.SendMessage("Active");
				print("Active:");
			}
		}
		else if(other.gameObject.name == "yellow train(Clone)"){
			Destroy(gameObject);
		}
	}

	public void define_damage(){
		int level_no = GameManager.level_no;
		// Halves the level with integer division, then clamps: level 3 gives 1, raised to 2; level
		// 9 gives 4; level 12 gives 6, capped at 4.
		damage = Mathf.Clamp(level_no/2,2f,4f);
	}
}
