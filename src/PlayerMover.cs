using UnityEngine;

/// <summary>
/// Moves the player forward along z at Speed, which heli_controller also reads.
/// </summary>
public class PlayerMover : MonoBehaviour {

	public float Speed = 1f;

	// Update is called once per frame
	void Update () {
		transform.position += Vector3.forward * Speed * Time.deltaTime;
	}
}
