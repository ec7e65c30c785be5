using UnityEngine;

/// <summary>
/// Holds enemy spawn points and per-level values set in the Inspector.
/// </summary>
public class array_start_pos : MonoBehaviour {

	public Transform[] array_enemy_pos;
	
	public int[] level_elements;

	// Use this for initialization
	void Start () {
	}
	
}
