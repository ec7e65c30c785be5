using UnityEngine;

public class rotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Turns 10 degrees per frame, so the speed changes with frame rate.
		transform.Rotate(0, 10f, 0);
		
	}
}
