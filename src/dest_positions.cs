using UnityEngine;

/// <summary>
/// Holds destination points set in the Inspector; nothing reads them here.
/// </summary>
public class dest_positions : MonoBehaviour {
	
	public Transform[] dest_pos;
	
	private Vector3 target_point;
	
	// Use this for initialization
	void Start () {
	
	}
}
