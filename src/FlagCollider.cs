using UnityEngine;

public class FlagCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Ends the level when an object tagged Player enters the flag's trigger.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player")
		{
			GameObject g = GameObject.FindGameObjectWithTag("ingamegui");
			g.SendMessage("call_game_end");
		}
	}
}
