using UnityEngine;

/// <summary>
/// Sound settings, on each scene's main camera. The mute flags are loaded from the "Sound" and
/// "Music" settings that main_menu saves ("yes" means muted), so they outlive a restart.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class GameManager1 : MonoBehaviour {

	public static bool isSoundMute;
	public static bool isMusicMute;

	public AudioClip click_sound;
	public AudioClip air_strike_sound;

	private AudioSource music;

	void Awake () {
		isSoundMute = PlayerPrefs.GetString("Sound") == "yes";
		isMusicMute = PlayerPrefs.GetString("Music") == "yes";
		music = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {
		// The settings screen changes isMusicMute while the music runs, so it is followed each frame.
		if(isMusicMute && music.isPlaying){
			music.Stop();
		}
		else if(!isMusicMute && !music.isPlaying){
			music.Play();
		}
	}

	public void Click () {
		play_sound(click_sound);
	}

	public void play_air_strike_sound () {
		play_sound(air_strike_sound);
	}

	void play_sound (AudioClip clip) {
		if(!isSoundMute){
			music.PlayOneShot(clip);
		}
	}
}
