/*
 * Draws the in-level IMGUI overlay: the play HUD, a pause menu and a win or lose screen, chosen by
 * Mode (0 in play, 1 paused, 2 ended). Update re-reads item counts from PlayerPrefs every frame
 * and OnGUI draws them; HUD button presses go to store_item_controller. game_is_ended is the way
 * into Mode 2: on its first call it records the result, computes scores, saves progress and the
 * rocket count, then shows the end screen. health_changes and refresh_values are public entry
 * points that push damage and newly gained rockets into the display and the launcher.
 * Time.timeScale is 0 while paused or on the end screen and is set back to 1 before each scene
 * load.
 */
using System;
using UnityEngine;

public class InGameGUI : MonoBehaviour
{
    //GAME VARIABLES
    private bool is_game_ended;
    /// <summary>
    /// Result passed to game_is_ended: true for a won level, false for a lost one. It chooses the
    /// branch of the Mode 2 screen and whether calculate_scores saves coins and unlocks.
    /// </summary>
    private bool game_status;
    private int soldier_killed;
    private int infantry_units_killed;
    private int heli_destroyed;
    private int total_coins;
    private int player_health;
    private int level_no;
    private int failure_rand;
    /// <summary>
    /// OnGUI runs several times per frame, so this flag makes the end-screen ad calls run only on
    /// the first Mode 2 pass.
    /// </summary>
    private bool once;
    private int total_air_strikes;
    private int total_shields;
    private int total_medic_packs;
    public store_item_controller store_controller;
    /// <summary>
    /// Health above 100 reported by health_changes; it is drawn next to the shield icon only while
    /// positive.
    /// </summary>
    private int shield_value;
    public store store_script;
    private int last_saved_missile_count;
    private int store_random_help_index;
    private GameObject ads_obj;
    private GameObject Player;
    private int reward_selected;
    private bool is_show_reward;
    private bool Left;
    private bool Right;
    private bool flag_once;
    public GameObject rocket_launcher_obj;
    public int total_level_rockets;
    /// <summary>
    /// Chooses the OnGUI screen: 0 HUD, 1 pause menu, 2 end screen. Awake sets 0, the pause and
    /// resume buttons switch between 0 and 1, and game_is_ended sets 2.
    /// </summary>
    [HideInInspector]
    public int Mode;
    /// <summary>
    /// Drawn on the HUD and written to saved_missiles by check_for_rockets at the end; this class
    /// only reads it.
    /// </summary>
    [HideInInspector]
    public int rocket_remaining;
    [HideInInspector]
    public bool should_show_crosshair;
    [HideInInspector]
    public bool red_cross_hair;
    [HideInInspector]
    public bool can_fire;
    private GameObject gui_buttons;
    public GUISkin skin;
    public GUIStyle pause_btn;
    public Rect pause_btnR;
    public Texture2D pause_bg;
    public Rect pause_bgR;
    public GUIStyle home_btn;
    public Rect home_btnR;
    public GUIStyle restart_btn;
    public Rect restart_btnR;
    public GUIStyle resume_btn;
    public Rect resume_btnR;
    public Texture2D pause_text;
    public Rect pause_textR;
    public Texture2D game_won_bg;
    public Rect game_won_bgR;
    public Texture2D game_lost_bg;
    public Rect game_lost_bgR;
    public Rect[] win_label_R;
    public GUIStyle next_btn;
    public Rect[] final_buttonsR;
    public Texture2D ingame_tray;
    public Rect ingame_trayR;
    public Rect health_labelR;
    public Rect missile_labelR;
    public Texture2D crosshair;
    public Texture2D red_crosshair_tex;
    public Rect crosshairR;
    public GUIStyle air_strike_btn;
    public Rect air_strike_btnR;
    public Rect air_strike_labelR;
    public Texture2D shield_texture;
    public Rect shield_textureR;
    public Rect shield_labelR;
    public GUIStyle medic_pack_btn;
    public Rect medic_pack_btnR;
    public Rect medic_pack_lebelR;
    public GUIStyle[] failure_store_help;
    public Rect failure_store_helpR;
    public Rect failure_restart_btnR;
    public Rect failure_home_btnR;
    public Rect failure_text_labelR;
    public Texture2D game_end_trans_bg;

    /// <summary>
    /// Reference resolution in which every Rect field is laid out; OnGUI scales the GUI matrix from
    /// it to the real screen.
    /// </summary>
    private float native_width = 1280;
    private float native_height = 800;
    private int temp_rockets;
    private string[] failure_string = { "Losing health too soon?\nGet a med kit and last longer!", "Out of major firepower?\nVisit the armory to get blasting\n at it again!", "Protect yourself from bullets\n with this Kevlar coated armor",
        "Feeling overwhelmed?\nOrder in the airforce to \n eliminate the resistance"};

    void Awake()
    {
        // Full health so the HUD shows 100 before any damage is reported through health_changes.
        Mode = 0;
        player_health = 100;
    }
    void Start()
    {
        once = true;
        AdsManager.Instance.HideBanner();
        Player = GameObject.Find("Player");
        store_script = gameObject.GetComponent<store>();
        level_no = GameManager.level_no;
        total_level_rockets = enemy_spawner.max_rockets;
        store_controller = GameObject.FindGameObjectWithTag("air_strike_controller").GetComponent<store_item_controller>();
        // Integer Random.Range leaves out the upper bound, so the index runs from 0 to Length - 1.
        failure_rand = UnityEngine.Random.Range(0, failure_store_help.Length);
        // Baseline for refresh_values, which compares later saved counts against it.
        last_saved_missile_count = PlayerPrefs.GetInt("saved_missiles", 0);
        can_fire = false;
        store_random_help_index = UnityEngine.Random.Range(0, failure_store_help.Length);
        gui_buttons = GameObject.FindGameObjectWithTag("gui_buttons");
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }

        red_cross_hair = false;
        // Screen pixels with integer division: on a 1280x800 screen this gives a 50x50 rect at
        // (625, 385).
        crosshairR = new Rect(Screen.width / 2 - 15, Screen.height / 2 - 15, 50, 50);
        // Sets the key only when it is absent, so a value saved earlier is kept.
        if (!PlayerPrefs.HasKey("video_watched"))
        {
            PlayerPrefs.SetInt("video_watched", 0);
        }
        // -1 is SleepTimeout.NeverSleep, which keeps the display on during play.
        Screen.sleepTimeout = -1;
        print("total medi pack " + PlayerPrefs.GetInt("medic_pack_count"));
    }
    public void Left_Btn()
    {
    }
    public void Right_Btn()
    {
    }
    void Update()
    {
        #region called in update function
        // Counts are read again every frame, so purchases or uses made elsewhere show up without a
        // direct call. This also replaces values given to set_items_gui_values on the next frame.
        total_medic_packs = PlayerPrefs.GetInt("medic_pack_count");
        temp_rockets = PlayerPrefs.GetInt("saved_missiles");
        total_air_strikes = PlayerPrefs.GetInt("air_strike_count");
        total_shields = PlayerPrefs.GetInt("shield_");
        #endregion
    }
    void OnGUI()
    {
        // While the store is open the overlay draws nothing and takes no clicks.
        if (store_script.is_store_selected)
        {
            return;
        }
        // native_width is a float, so this divides as a float: a 1920x1200 screen gives 1.5 on
        // both axes, and a Rect at x = 100 lands at 150 pixels.
        float scale_x = Screen.width / native_width;
        float scale_y = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale_x, scale_y, 1));
        switch (Mode)
        {
            case 0:                         // ingame
                // Pausing hides the on-screen control buttons, freezes game time and moves to the
                // pause menu.
                if (GUI.Button(pause_btnR, string.Empty, pause_btn))
                {
                    if (gui_buttons != null)
                    {
                        gui_buttons.SetActive(false);
                    }
                    AdsManager.Instance.showchartbosst();
                    Time.timeScale = 0;
                    Mode = 1;
                    print("press pause");
                }
                GUI.DrawTexture(ingame_trayR, ingame_tray);
                // customStyles indexes 4, 5 and 6 must exist in the assigned skin.
                GUI.Label(health_labelR, player_health.ToString(), skin.customStyles[4]);
                GUI.Label(missile_labelR, rocket_remaining.ToString(), skin.customStyles[4]);


                if (GUI.Button(air_strike_btnR, string.Empty, air_strike_btn))
                {
                    // With a count of zero the button does nothing; the count comes from
                    // air_strike_count, read in Update.
                    if (total_air_strikes > 0)
                    {
                        store_controller.bombard_enemies();
                    }
                }
                GUI.Label(air_strike_labelR, total_air_strikes.ToString(), skin.customStyles[6]);
                if (shield_value > 0)
                {
                    GUI.DrawTexture(shield_textureR, shield_texture);
                    GUI.Label(shield_labelR, shield_value.ToString(), skin.customStyles[4]);
                }
                if (GUI.Button(medic_pack_btnR, string.Empty, medic_pack_btn))
                {
                    if (total_medic_packs > 0)
                    {
                        store_controller.use_medic_kit();
                    }
                }
                GUI.Label(medic_pack_lebelR, total_medic_packs.ToString(), skin.customStyles[6]);
                break;
            case 1:					// paused
                GUI.DrawTexture(pause_bgR, pause_bg);
                // Resume restores time and the control buttons and goes back to the HUD.
                if (GUI.Button(resume_btnR, string.Empty, resume_btn))
                {
                    AdsManager.Instance.HideBanner();
                    Time.timeScale = 1;
                    Mode = 0;

                    if (gui_buttons != null)
                    {
                        gui_buttons.SetActive(true);
                    }
                }
                // Time.timeScale is global and is not reset when a scene loads, so it must be set
                // to 1 before reloading.
                if (GUI.Button(restart_btnR, string.Empty, restart_btn))
                {
                    Time.timeScale = 1;	// unpause so the game starts
                    Application.LoadLevel(Application.loadedLevel);
                }
                if (GUI.Button(home_btnR, string.Empty, home_btn))
                {
                    Time.timeScale = 1;	// unpause so the game starts
                    Application.LoadLevel("main_menu");
                }
                break;
            case 2:						// game is won or lost
                // Drawn at the native size, so after the matrix scaling it dims the whole screen.
                GUI.DrawTexture(new Rect(0, 0, native_width, native_height), game_end_trans_bg);
                if (game_status)
                {
                    if (gui_buttons != null)
                    {
                        gui_buttons.SetActive(false);
                    }
                    if (once)
                    {
                        once = false;
                        AdsManager.Instance.ShowBannerAtTop();
                        AdsManager.Instance.ShowUnityAddAndAdmob();
                    }
                    Time.timeScale = 0;	// pause the game till the user chooses any option
                    // Written on every GUI call while the win screen is up; a replayed older level
                    // keeps the higher level saved.
                    PlayerPrefs.SetInt("currentlevel", Math.Max(level_no, PlayerPrefs.GetInt("currentlevel")));
                    print("GetLevel to unlock" + PlayerPrefs.GetInt("currentlevel"));
                    print("LEVEL CLEAR");
                    GUI.DrawTexture(game_won_bgR, game_won_bg);
                    // Each kind is shown times its value. With 4 soldiers, 2 humvees and 1
                    // helicopter the labels read 40, 30 and 25, while total_coins from
                    // calculate_scores is 4 * 10 + 1 * 25 = 65.
                    GUI.Label(win_label_R[0], (soldier_killed * 10).ToString(), skin.customStyles[5]);
                    GUI.Label(win_label_R[1], (infantry_units_killed * 15).ToString(), skin.customStyles[5]);
                    GUI.Label(win_label_R[2], (heli_destroyed * 25).ToString(), skin.customStyles[5]);
                    GUI.Label(win_label_R[3], total_coins.ToString(), skin.customStyles[4]);

                    if (GUI.Button(final_buttonsR[0], string.Empty, home_btn))
                    {
                        Time.timeScale = 1;	// unpause so the game starts
                        Application.LoadLevel("main_menu");
                    }
                    if (GUI.Button(final_buttonsR[1], string.Empty, restart_btn))
                    {
                        Time.timeScale = 1;	// unpause so the game starts

                        Application.LoadLevel(Application.loadedLevel);
                    }
                    // Raises the shared level number and reloads the same scene; Start then reads
                    // the new number from GameManager.level_no.
                    if (GUI.Button(final_buttonsR[2], string.Empty, next_btn))
                    {
                        Time.timeScale = 1;
                        level_no = level_no + 1;
                        GameManager.level_no = level_no;
                        Debug.Log(level_no);
                        Application.LoadLevel(Application.loadedLevel);
                    }
                }
                else
                {
                    // Lost branch: calculate_scores saved no coins or unlocks for this result.
                    if (gui_buttons != null)
                    {
                        gui_buttons.SetActive(false);
                    }
                    if (once)
                    {
                        once = false;

                        AdsManager.Instance.ShowBannerAtTop();
                        AdsManager.Instance.ShowUnityAddAndAdmob();
                    }
                    Time.timeScale = 0;	// pause the game till the user chooses any option
                    GUI.DrawTexture(game_lost_bgR, game_lost_bg);
                    print("LEVEL Failed");

                    if (GUI.Button(failure_home_btnR, string.Empty, home_btn))
                    {
                        Time.timeScale = 1;	// unpause so the game starts
                        Application.LoadLevel("main_menu");
                    }
                    if (GUI.Button(failure_restart_btnR, string.Empty, restart_btn))
                    {
                        Time.timeScale = 1;	// unpause so the game starts

                        Application.LoadLevel(Application.loadedLevel);

                    }
                }
                break;
        }
    }

    // called when game is finished 
    public void game_is_ended(bool status)
    {
        // Latch on is_game_ended, so repeated calls leave the first result and the saved values
        // unchanged.
        if (!is_game_ended)
        {
            is_game_ended = true;
            game_status = status;
            // game_status must be set first because calculate_scores reads it. Saving happens
            // before Mode becomes 2, so the end screen shows the computed values.
            calculate_scores();
            check_for_rockets();
            Mode = 2;			// game end display condition
            if (gui_buttons != null)
            {
                gui_buttons.SetActive(false);
            }
            if (store_script != null)
            {
                store_script.make_game_play_false();
            }
            print("Game Status is" + game_status);
        }
    }
    public void calculate_scores()
    {

        // Copies the kill counts from GameManager; the humvee count is stored as
        // infantry_units_killed.
        soldier_killed = GameManager.soldier_killed;
        infantry_units_killed = GameManager.humvee_destroyed;
        heli_destroyed = GameManager.heli_destroyed;
        // Example: 4 soldiers and 1 helicopter give 65 coins; humvees add nothing to this total.
        total_coins = soldier_killed * 10 + heli_destroyed * 25;
        if (game_status)
        {
            PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") + total_coins);

            int levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
            // A missing key reads as 0. With levels_unlocked at 3, clearing level 3 saves 4, while
            // replaying level 1 leaves it at 3.
            if (level_no >= levels_unlocked)
            {
                levels_unlocked++;
                PlayerPrefs.SetInt("levels_unlocked", levels_unlocked);
                print("levelcompleted " + PlayerPrefs.GetInt("levels_unlocked"));
            }
            print("*******" + level_no + "   " + levels_unlocked);

            PlayerPrefs.SetInt("levelplayed", level_no);
            print("levelplayed" + PlayerPrefs.GetInt("levelplayed", level_no));
        }
    }
    public void health_changes(int overall_damage)
    {
        // The argument is total damage from full health, not a single hit. 40 gives health 60; -30
        // gives health 100 and shield 30; 130 clamps to 0.
        player_health = 100 - overall_damage;
        shield_value = 0;
        if (player_health > 100)
        {
            shield_value = player_health - 100;
            player_health = 100;
        }
        if (player_health < 0)
        {
            player_health = 0;
        }
    }

    public void check_for_rockets()
    {
        // Saves the smaller of the remaining and the saved rockets, so the saved count never rises
        // here. With 5 saved, 8 remaining keeps 5 and 3 remaining writes 3.
        temp_rockets = PlayerPrefs.GetInt("saved_missiles", 0);
        if (rocket_remaining > temp_rockets)
        {
            PlayerPrefs.SetInt("saved_missiles", temp_rockets);
        }
        else
        {
            PlayerPrefs.SetInt("saved_missiles", rocket_remaining);
        }
    }
    // method is used to set the amount of items from store to players account
    public void set_items_gui_values(int air_strike_value, int medic_pack_value, int shield_count_value)
    {
        // These totals hold only until the next Update reads PlayerPrefs again.
        total_air_strikes = air_strike_value;
        total_medic_packs = medic_pack_value;
        total_shields = shield_count_value;
    }
    /// <summary>
    /// Resets time before reloading, for the same reason as the menu buttons.
    /// </summary>
    public void start_play()
    {
        Time.timeScale = 1;	// unpause so the game starts	
        Application.LoadLevel(Application.loadedLevel);
    }
    public void refresh_values()
    {
        // The store controller recalculates its values first; then the saved missile count is read
        // and compared against the baseline.
        store_controller.calculate_variable_values();
        int current_missiles = PlayerPrefs.GetInt("saved_missiles", 0);
        // Only the rockets gained since Start or the last refresh are sent to the launcher.
        // Example: 5 saved at start and 8 now sends 3.
        if (current_missiles > last_saved_missile_count && rocket_launcher_obj != null)
        {
            int gained_missiles = current_missiles - last_saved_missile_count;
            print(gained_missiles);
            rocket_launcher_obj.SendMessage("increase_rockets", gained_missiles);
            // The baseline moves only when the count rose, so a drop in saved missiles leaves it
            // unchanged.
            last_saved_missile_count = current_missiles;
        }
        else if (rocket_launcher_obj != null)
        {
            // When nothing was gained, zero is sent.
            rocket_launcher_obj.SendMessage("increase_rockets", 0);
        }
    }
    // permit to fire after some time of adding items in game 
    public System.Collections.IEnumerator permit_to_fire()
    {
        // Must be run with StartCoroutine. WaitForSeconds uses scaled time, so while timeScale is
        // 0 the delay does not pass and can_fire stays false.
        yield return new WaitForSeconds(0.3f);
        can_fire = true;
    }
}
