using UnityEngine;

/// <summary>
/// Holds a GUITexture reference set in the Inspector; nothing else is done with it.
/// </summary>
public class crosshair : MonoBehaviour {
	
	public GUITexture text;

	// Use this for initialization
	void Start () {
	}

}
