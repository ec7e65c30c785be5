using UnityEngine;

/// <summary>
/// Holds per-level counts set in the Inspector; no code here reads them.
/// </summary>
public class LevelManager : MonoBehaviour {
	
	public int[] number_of_helis;
	public int[] number_of_enemies;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
