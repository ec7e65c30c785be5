using UnityEngine;

public class destroy_after : MonoBehaviour {

	public int destroy_time = 2;//defines after how much time we will destroy ourselves
	// Use this for initialization
	void Start () {
		// Destroy takes float seconds, so the int is converted and the object is removed 2 seconds
		// after Start by default.
		Destroy(gameObject, destroy_time);
	}
}
