/*
 * Plays the attached AudioSource at start. change_music stops it, picks clip1 for 1 and clip2 for
 * any other value, then plays again.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class ingame_music : MonoBehaviour {
	
	public AudioClip clip1 ;
	public AudioClip clip2 ;
	
	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().Play();
	}
	

	public void  change_music (int i){
		GetComponent<AudioSource>().Stop();
		if(i == 1){
			GetComponent<AudioSource>().clip = clip1;
			
		}
		else{
			GetComponent<AudioSource>().clip = clip2;
		}
		GetComponent<AudioSource>().Play();
		
	}
}
