/*
 * Moves a bullet toward target at 200 units per second and removes it after 2 seconds. On touching
 * an Enemy, it sends damage 4 and destroys itself.
 */
using UnityEngine;



public class player_bullet_mover : MonoBehaviour {
	

	[HideInInspector]
	public Vector3 target;

	public bool isCoolDown;

	private float coolDownTimer = 5f;

    void Start () 
    {
        Destroy(gameObject, 2f);
    }
    
    void Update () 
    {
		transform.position = Vector3.MoveTowards(transform.position, target, 200 *Time.deltaTime);
    }
    
	void OnTriggerEnter (Collider other) {
        if(other.CompareTag("Enemy"))
        {
			other.SendMessage("damage", 4);
			Destroy(gameObject);
			
        }

	}
    
    
}
