/*
 * Drives the main menu's immediate-mode GUI through a set of boolean screen flags that OnGUI
 * checks every frame, drawing in a 1280x800 design space scaled to the real screen. Play leads to
 * mission selection and then level selection, where a chosen level is written to
 * GameManager.level_no and control passes to the store component by setting its is_store_selected
 * flag, after which OnGUI draws nothing. Update maps the Escape key onto the same flags, backing
 * out one screen at a time or toggling the quit dialog. Unlock progress and the sound and music
 * mute choices are kept in PlayerPrefs, and the gameplay scene loads asynchronously once
 * is_loading is set.
 */
using UnityEngine;
using System.Collections;

public class main_menu : MonoBehaviour
{
	/// <summary>
	/// Reset to 0 in Awake and only changed when the shield screen's play button is pressed with a
	/// shield chosen.
	/// </summary>
	public static int shield_value;
	float rx, ry;
	/// <summary>
	/// Design resolution: every Rect in the inspector is laid out in this 1280x800 space and scaled
	/// by the GUI matrix in OnGUI.
	/// </summary>
	float native_width = 1280f;
	float native_height = 800f;
	
	int max_type_of_shields = 5;
	/// <summary>
	/// Indexed in step with hot_games_btnR in the quit dialog, so that array must not hold more
	/// than these three entries.
	/// </summary>
	string[] links = new string[]{"https://apps.example/details?id=com.example.game1",
		"https://apps.example/details?id=com.example.game2",
		"https://apps.example/details?id=com.example.game3"};
	
	//is_level_selection
	bool is_level_selection;
	
	bool is_quit_dia, is_mission_selection, is_loading;
	store store_script;
	bool is_shield_selection,is_store_prompt;
	bool is_setting;
	
	int selected_mission;
	/// <summary>
	/// Highest level reached, read from PlayerPrefs in Start, defaulting to 1 on a first run.
	/// </summary>
	int levels_unlocked;
	
	public GameObject ads_obj;
	
	int[] shield_count_array;
	/// <summary>
	/// -1 means no shield chosen yet; set_btn_display replaces it with the pressed index.
	/// </summary>
	int shield_selected = -1;
	public GUISkin skin;
	
	public Texture2D bg;
	public Texture2D topBar;
	public Texture2D bottomBar;
	public Rect topBarR;
	public Rect bottomBarR;
	
	public Texture2D title;
	public Rect title_R;
	
	public GUIStyle play_btn;
	public Rect play_btnR;
	
	public GUIStyle settings_btn;
	public Rect settings_btnR;
	
	public GUIStyle rate_us_btn;
	public Rect rate_us_btnR;
	
	public GUIStyle share_btn;
	public Rect share_btnR;
	
	public GUIStyle more_games_btn;
	public Rect more_games_btnR;
	
	public GUIStyle store_btn;
	public Rect store_btnR;
	
	public GUIStyle close_btn;
	public Rect close_btnR;
	
	public Texture2D quit_bg;
	public Rect quit_bgR;
	
	public GUIStyle yes_btn;
	public Rect yes_btnR;
	
	public GUIStyle no_btn;
	public Rect no_btnR;
	
	public GUIStyle quit_more_games_btn;
	public Rect quit_more_games_btnR;
	
	public GUIStyle quit_rate_us_btn;
	public Rect quit_rate_us_btnR;
	
	public GUIStyle[] hot_games_btn;
	public Rect[] hot_games_btnR;
	
	public Texture2D level_selection_bg;
	
	public Texture2D level_selection_title;
	public Rect level_selection_titleR;
	
	public GUIStyle level_btn, level_locked_btn;
	public Rect[] level_btnR;
	
	public GUIStyle back_btn;
	public Rect back_btnR;
	
	public GUIStyle[] mission_selection_btn;
	public Rect[] mission_selection_btnR;
	public GUIStyle missionb_selection_locked_btn;
	[Space(10)]
	public Texture2D mission_selection_bg;
	public Texture2D mission_selection_label;
	public Rect mission_selection_labelR;
	
	public Rect play_btn_onShieldR;
	public GUIStyle[] shield_btn;
	public Rect[] shield_btnR;
	
	public GUIStyle select_btn;
	public GUIStyle buy_btn;
	
	public Texture2D store_propmt_bg;
	public Rect store_prompt_bgR;
	
	#region setting pop up
	
	//setting window
	public Texture2D settings_bg;
	public Rect settings_bgR;
	bool isSoundMute,isMusicMute;
	public GUIStyle sound_btn;
	public Rect soundR;
	public GUIStyle music_btn;
	public Rect music_btnR;
	public Rect settings_backR;
	#endregion
	
	void Awake()
	{
		shield_value = 0;
		shield_selected = -1;
		get_shield_count_array ();
		// A stored "yes" means muted; the button's normal look is swapped to its active state for
		// muted and its focused state for unmuted, and the settings toggles below follow the same
		// mapping.
		if(PlayerPrefs.GetString("Music")=="yes")
		{
			isMusicMute=true;
			music_btn.normal=music_btn.active;
		}
		else
		{
			isMusicMute=false;
			music_btn.normal=music_btn.focused;
		}
		
		if(PlayerPrefs.GetString("Sound")=="yes")
		{
			isSoundMute=true;
			sound_btn.normal=sound_btn.active;
		}
		else
		{
			isSoundMute=false;
			sound_btn.normal=sound_btn.focused;
		}
	}
	
	void Start ()
	{
		// -1 is Unity's SleepTimeout.NeverSleep, keeping the screen on while the menu is open.
		Screen.sleepTimeout=-1;
		store_script = gameObject.GetComponent<store> ();
		// Seeds the key on the first run so that level 1 and therefore mission 0 are always
		// playable.
		if (!PlayerPrefs.HasKey ("levels_unlocked")) {
			PlayerPrefs.SetInt ("levels_unlocked", 1);
		}
		levels_unlocked = PlayerPrefs.GetInt ("levels_unlocked");
		
		//finding ads managements script
		if (GameObject.FindGameObjectWithTag ("ads_obj") != null) {
			ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");
		}
		
		// Without ads the main buttons drop to the bottom edge, e.g. a button 120 high gets y =
		// 800 - 120 = 680.
		if (!purchase_succeeded.should_show_ads) {
			play_btnR.y = native_height - play_btnR.height;
			settings_btnR.y = native_height - settings_btnR.height;
			rate_us_btnR.y = native_height - rate_us_btnR.height;
			share_btnR.y = native_height - share_btnR.height;
			more_games_btnR.y = native_height - more_games_btnR.height;
		}
	}

	void Update ()
	{
		// Overlays are checked innermost first, so one press closes only settings, level selection
		// or mission selection; only on the bare menu does it toggle the quit dialog.
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			if(is_setting)
			{
				is_setting=false;
			}
			else if (is_level_selection) {
				is_level_selection = false;
				show_ads_2 ();
			} else if (is_mission_selection) {
				is_mission_selection = false;
			} else {
				is_quit_dia = !is_quit_dia;
				show_ads ();
			}
		}
	}
	
	void OnGUI ()
	{
		
		// Drawn before the GUI matrix is set, so this label is placed in raw screen pixels, and
		// returning here hides every other screen while the scene loads.
		if (is_loading) {
			skin.customStyles [3].fontSize = 52;
			GUI.Label (new Rect (Screen.width / 2 - 20, Screen.height / 2 - 20, 100, 100), "Loading...", skin.customStyles [3]);
			return;
		}
		// While the store component owns the screen, for example after a level is picked, the menu
		// draws nothing.
		if(store_script.is_store_selected)
			return;
		
		// Scale factors from design to screen, e.g. a 1920x1080 screen gives rx = 1.5 and ry =
		// 1.35.
		rx = Screen.width / native_width;
		ry = Screen.height / native_height;
		
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (rx, ry, 1f));
		
		
		// The base menu only shows when no other screen flag is set; each screen below is drawn by
		// its own independent if, so their order sets drawing order.
		if (!is_level_selection && !is_quit_dia && !is_mission_selection && !is_store_prompt && !is_setting) {
			//background
			GUI.DrawTexture (new Rect (0f, 0f, native_width, native_height), bg);
			
			//top bar
			GUI.DrawTexture (topBarR, topBar);
			
			//bottom bar
			GUI.DrawTexture (bottomBarR, bottomBar);
			
			//title
			GUI.DrawTexture (title_R, title);
			
			//play button
			if (GUI.Button (play_btnR, string.Empty, play_btn)) {
				Camera.main.SendMessage ("Click");
				is_mission_selection = true;
				show_ads_2 ();
			}
			
			//settings button
			if (GUI.Button (settings_btnR, string.Empty, settings_btn)) {
				Camera.main.SendMessage ("Click");
				is_setting=true;
			}
			
			//rate us button
			if (GUI.Button (rate_us_btnR, string.Empty, rate_us_btn)) {
				Camera.main.SendMessage ("Click");
				//rate us
				//to rate as we need to go to playstore i.e. goto playto link of this game
				Application.OpenURL("https://apps.example/details?id=com.example.shooter");
			}
			
			//more games button
			if (GUI.Button (more_games_btnR, string.Empty, more_games_btn)) {
				Camera.main.SendMessage ("Click");
				//more games
				//for that you need to open game play page
				Application.OpenURL("https://apps.example/dev?id=0000000000000000000");
			}
			
			//store button
			if (GUI.Button (store_btnR, string.Empty, store_btn)) {
				// Hands the screen to the store component; the early return at the top of OnGUI
				// then hides the menu.
				store_script.is_store_selected=true;
			}
			
			//share button
			if (GUI.Button (share_btnR, string.Empty, share_btn)) {
				Camera.main.SendMessage ("Click");
			}
			
			//close button
			if (GUI.Button (close_btnR, string.Empty, close_btn)) {
				Camera.main.SendMessage ("Click");
				is_quit_dia = true;
				show_ads ();
			}
		}
		if(is_setting)
		{
			//background
			GUI.DrawTexture (new Rect (0f, 0f, native_width, native_height), bg);
			//settings bg
			GUI.DrawTexture(settings_bgR,settings_bg);
			
			//sound button
			if (GUI.Button (soundR, string.Empty, sound_btn)) {
				// Each press flips the mute state and keeps three copies in agreement: the local
				// flag, PlayerPrefs and GameManager1's static flag.
				if(!isSoundMute)
				{
					Camera.main.SendMessage ("Click");
					sound_btn.normal=sound_btn.active;
					isSoundMute=true;
					PlayerPrefs.SetString("Sound","yes");
					GameManager1.isSoundMute=true;
				}
				else
				{
					Camera.main.SendMessage ("Click");
					sound_btn.normal=sound_btn.focused;
					isSoundMute=false;
					PlayerPrefs.SetString("Sound","no");
					GameManager1.isSoundMute=false;
				}
			}
			
			//music button
			if (GUI.Button (music_btnR, string.Empty, music_btn)) {
				if(!isMusicMute)
				{
					Camera.main.SendMessage ("Click");
					music_btn.normal=music_btn.active;
					isMusicMute=true;
					PlayerPrefs.SetString("Music","yes");
					GameManager1.isMusicMute=true;
				}
				else
				{
					Camera.main.SendMessage ("Click");
					music_btn.normal=music_btn.focused;
					isMusicMute=false;
					PlayerPrefs.SetString("Music","no");
					GameManager1.isMusicMute=false;
				}
			}
			
			//back button
			if (GUI.Button (settings_backR, string.Empty, back_btn)) {
				Camera.main.SendMessage ("Click");
				is_setting=false;
			}
		}
		if (is_quit_dia) {
			//quit background
			GUI.DrawTexture (quit_bgR, quit_bg);
			
			//yes button
			if (GUI.Button (yes_btnR, string.Empty, yes_btn)) {
				Camera.main.SendMessage ("Click");
				Application.Quit ();
			}
			
			//no button
			if (GUI.Button (no_btnR, string.Empty, no_btn)) {
				Camera.main.SendMessage ("Click");
				is_quit_dia = false;
			}
			
			//more games button
			if (GUI.Button (quit_more_games_btnR, string.Empty, quit_more_games_btn)) {
				Camera.main.SendMessage ("Click");
				Application.OpenURL("https://apps.example/dev?id=0000000000000000000");
			}
			
			//rate us
			if (GUI.Button (quit_rate_us_btnR, string.Empty, quit_rate_us_btn)) {
				Camera.main.SendMessage ("Click");
				//to rate as we need to go to playstore i.e. goto playto link of this game
				Application.OpenURL("https://apps.example/details?id=com.example.shooter");
			}
			
			//hot games
			for (int i = 0; i < hot_games_btnR.Length; i++) {
				// hot_games_btn must be at least as long as hot_games_btnR, since both are indexed
				// by i.
				if (GUI.Button (hot_games_btnR [i], string.Empty, hot_games_btn [i])) {
					Camera.main.SendMessage ("Click");
					Application.OpenURL(links[i]);
				}
			}
		}
		
		if (is_mission_selection) {
			//background
			GUI.DrawTexture (new Rect (0f, 0f, native_width, native_height), mission_selection_bg);
			
			
			//top bar
			GUI.DrawTexture (topBarR, topBar);
			
			//bottom bar
			GUI.DrawTexture (bottomBarR, bottomBar);
			
			// Missions map to blocks of 15 levels; locked ones still draw a button, in the locked
			// style, which only plays the click.
			for (int m = 0; m < mission_selection_btnR.Length; m++) {
				// A mission unlocks once levels_unlocked exceeds m*15, e.g. mission 1 needs 16 or
				// more, the first of its 15 levels in level selection.
				if(levels_unlocked > (m*15)){
				if (GUI.Button (mission_selection_btnR [m], string.Empty, mission_selection_btn [m])) {
					Camera.main.SendMessage ("Click");
					selected_mission = m;
					
					is_mission_selection = false;
					is_level_selection = true;
				}
				}else{
					if (GUI.Button (mission_selection_btnR [m], string.Empty, missionb_selection_locked_btn)) {
						Camera.main.SendMessage ("Click");
					}
				}
			}
			
			//back button
			if (GUI.Button (back_btnR, string.Empty, back_btn)) {
				Camera.main.SendMessage ("Click");
				// Clearing both flags returns straight to the base menu.
				is_mission_selection = false;
				is_level_selection = false;
			}
		}
		
		//is_level_selection
		if (is_level_selection) {
			//background
			GUI.DrawTexture (new Rect (0f, 0f, native_width, native_height), level_selection_bg);
			
			
			//top bar
			GUI.DrawTexture (topBarR, topBar);
			
			//bottom bar
			GUI.DrawTexture (bottomBarR, bottomBar);
			
			//levels
			int level_count = 1 + (selected_mission * 15);
			// Runs i from 1 to 15, so level_btnR needs at least 16 entries and its element 0 is
			// never read.
			for (int i = 1; i <= 15; i++) {
				if (levels_unlocked >= level_count) {
					// level_count is the absolute level number used for unlocking and for
					// GameManager, while i is only the 1 to 15 label shown on the button.
					if (GUI.Button (level_btnR [i], string.Empty, level_btn)) {
						Camera.main.SendMessage ("Click");
						
						print ("level no " + level_count);
						GameManager.level_no = level_count;
						// Picking a level hands control to the store component instead of loading
						// the scene here.
						store_script.is_store_selected=true;
					}
					GUI.Label (level_btnR [i], i.ToString (), skin.customStyles [2]);
				} else {
					if (GUI.Button (level_btnR [i], string.Empty, level_locked_btn)) {
						Camera.main.SendMessage ("Click");
					}
				}
				
				level_count++;
			}
			
			//back button
			if (GUI.Button (back_btnR, string.Empty, back_btn)) {
				Camera.main.SendMessage ("Click");
				is_level_selection = false;
				// Back from levels returns to mission selection rather than to the base menu.
				is_mission_selection = true;
				show_ads_2 ();
			}
		}
		
		//is_shield_selection
		if (is_shield_selection) {
			//background
			GUI.DrawTexture (new Rect (0f, 0f, native_width, native_height), bg);
			
			for (int i = 0; i < shield_count_array.Length; i++) {
				if (GUI.Button (shield_btnR [i], string.Empty, shield_btn [i])) {
					Camera.main.SendMessage ("Click");
				}
				
				//label
				GUI.Label (shield_btnR [i], shield_count_array [i].ToString (), skin.customStyles [9]);
				
				//buy or select
				if (shield_count_array [i] <= 0) {
					// The buy or select button sits 270 units below its shield icon in design
					// space, 250 wide and 60 high.
					if (GUI.Button (new Rect (shield_btnR [i].x, shield_btnR [i].y + 270, 250, 60), string.Empty, buy_btn)) {
						Camera.main.SendMessage ("Click");
					}
				} else {
					if (GUI.Button (new Rect (shield_btnR [i].x, shield_btnR [i].y + 270, 250, 60), string.Empty, select_btn)) {
						Camera.main.SendMessage ("Click");
						set_btn_display (i);
					}
				}
			}
			
			//play button
			if (GUI.Button (play_btn_onShieldR, string.Empty, play_btn)) {
				Camera.main.SendMessage ("Click");
				is_loading = true;
				if (shield_selected != -1) {
					// Shield strength grows by 20 per index, e.g. shield 3 gives 100 + 3*20 = 160;
					// with nothing chosen shield_value stays 0.
					shield_value = (100 + (shield_selected * 20));
				}
				show_ads ();
				StartCoroutine (load_level ());
			}
		}
		
		if (is_store_prompt) {
			//background
			GUI.DrawTexture (new Rect (0f, 0f, native_width, native_height), bg);
			GUI.DrawTexture (store_prompt_bgR, store_propmt_bg);
			
		}
	}
	
	
	
	
	
	IEnumerator load_level ()
	{
		// Loads the scene named "GamePlay"; the coroutine only waits for the load to finish.
		AsyncOperation async = Application.LoadLevelAsync ("GamePlay");
		yield return async;
	}
	
	/// shield function
	public void get_shield_count_array ()
	{
		// One slot per shield type, with a PlayerPrefs key "shield_<i>" created at 0 for any type
		// not yet stored.
		shield_count_array = new int[max_type_of_shields];
		
		for (int i = 0; i < max_type_of_shields; i++) {
			if (!PlayerPrefs.HasKey ("shield_" + i.ToString ())) {
				PlayerPrefs.SetInt ("shield_" + i.ToString (), 0);
			}
			shield_count_array [i] = 1;
		}
	}
	
	/// <summary>
	/// Marks one shield as chosen: its button takes the focused look and every other shield the
	/// active look, and shield_selected records the index.
	/// </summary>
	public void set_btn_display(int selected_item){
		for (int i = 0; i < shield_count_array.Length; i++) {
			if(i==selected_item){
				shield_btn[i].normal = shield_btn[i].focused;
				shield_selected =i;
			}else{
				shield_btn[i].normal = shield_btn[i].active;
			}
		}
	}
	/// <summary>
	/// shield ish functions ends here
	/// </summary>
	
	
	//play button function
	public void start_play ()
	{
		
		//level no
		if (GameManager.level_no == 0) {
			// A level_no of 0 means none was picked, so the highest unlocked level is used, e.g.
			// with levels_unlocked 7 the game starts at level 7.
			GameManager.level_no = levels_unlocked;
		}
		// Outside level selection any earlier pick is overridden, so only a choice made on the
		// level screen survives.
		if (!is_level_selection) {
			GameManager.level_no = levels_unlocked;
		}
		
		is_loading = true;
		StartCoroutine (load_level ());
	}
	
	//show ads
	public void show_ads ()
	{
		// ads_obj is only set in Start when an object tagged "ads_obj" exists; without one both ad
		// calls do nothing.
		if (ads_obj != null) {
			ads_obj.SendMessage ("ShowInterstitial");
		}
	}

	
	//show ads 2
	public void show_ads_2 ()
	{
		if (ads_obj != null) {
			// Sends a different message name from show_ads, so the two calls reach separate
			// receivers on the ads object.
			ads_obj.SendMessage ("show_interstitial");
		}
	}


}
