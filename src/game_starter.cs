/*
 * Shows the mission briefing with time frozen and starts play on the first tap or click. Awake
 * defaults the shared GameManager.level_no from 0 to 1 and puts the in-game GUI in Mode -1.
 * OnEnable pauses time once, and Start picks scene patches, fog, ambient light and directional
 * lights by level. OnGUI draws the briefing until start_the_game resumes time, sets Mode 0 and
 * disables this component, which stops OnGUI.
 */
using UnityEngine;

public class game_starter : MonoBehaviour {
	
	
	private bool is_game_started;
	
	private float native_width = 1280;
	private float native_height = 800;
	
	private int level_no;
	
	private InGameGUI gui_script;
	
	public bool play_it_is;
	
	public GUISkin skin;

	public Texture2D statement_bg;
	public Rect statement_bgR;
	private string[] mission_statements;
	public Rect start_briefing_labelR;
	
	public GUIStyle touch_to_start;
	public Rect touch_to_startR;
	
	public GUIStyle touch;
	public Rect touchR;
	
	public Material sky_1, sky_2;

	public GameObject[] mission_1_Patches, mission_2_Patches;
	public GameObject Direction_light_1, Direction_light_2;
	void Awake () {
		
		
		
		// With play_it_is set, only the GUI reference is taken, so level_no stays 0 here and the
		// GUI mode is left unchanged.
		if(play_it_is){
			gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
			return;
		}
		
		level_no = GameManager.level_no;
		if(level_no == 0){
			level_no = 1;
			GameManager.level_no = level_no;
		}
		
		gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
		gui_script.Mode = -1; // temp game is running
		
	}
	
	void OnEnable () {
		
		if(!is_game_started){
			is_game_started = true;
			Time.timeScale = 0f;
		}
		
	}
	
	// Use this for initialization
	void Start () {
		// Writes back the stored count, or 0 when the key is absent, so the key exists afterwards.
		PlayerPrefs.SetInt("medic_pack_count", PlayerPrefs.GetInt("medic_pack_count"));
		if(level_no > 15){
			
			mission_2_Patches[0].SetActive(true);
			mission_2_Patches[1].SetActive(true);
			mission_2_Patches[2].SetActive(true);
			
			RenderSettings.fogColor = new Color(86f/255f, 79f/255f, 66f/255f, 1f);
			
			RenderSettings.ambientLight = new Color(52f/255f, 52f/255f, 52f/255f, 1f);
			
			Direction_light_2.SetActive(false);
		
		}
		else{
			
			mission_1_Patches[0].SetActive(true);
			mission_1_Patches[1].SetActive(true);
			mission_1_Patches[2].SetActive(true);
			
			Direction_light_1.SetActive(true);
		}
		
		
		
		
	}
	
	//Update is called once per frame
	void Update () {
		
	
		
	}
	
	
	
	void OnGUI(){
		
		
		// Layout is authored for 1280x800, so on a 1920x1200 screen both scales come out at 1.5.
		float scale_x = Screen.width / native_width;
		float scale_y = Screen.height / native_height;
		
		
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (scale_x, scale_y, 1f));
		
		GUI.DrawTexture(statement_bgR, statement_bg);
		
		GUI.Label(start_briefing_labelR, level_no.ToString(), skin.customStyles[1]);
		
		if(Input.touchCount > 0 || Input.GetMouseButtonUp(0)|| GUI.Button(touch_to_startR,string.Empty, touch_to_start)){
			// When touches are present, only a touch in the Ended phase starts play, so a finger
			// still held down does not.
			if(Input.touchCount > 0){
				foreach (Touch currTouch in Input.touches)
				{
					if (currTouch.phase == TouchPhase.Ended){
						
						
						start_the_game();
						
					}
				}
			}
			else{
				
				start_the_game();
				
			}
			
		}
		


	}
	
	private void start_the_game(){
		
		Time.timeScale = 1f;
		
		enabled = false;
		
		gui_script.Mode = 0; // game
		
	}
	
	
	
	
	
	
}
