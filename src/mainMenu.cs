/*
 * Runs a main-menu screen by turning panel GameObjects on and off from UI button callbacks. Start
 * shows only the main menu, and mmButtons moves between the main, settings, store and environment
 * panels. EnvironmentSelection stores the chosen mission in a static field and opens that
 * mission's level panel. The levelSelection methods then write GameManager.level_no and start
 * loadingShow, which loads the next scene. Most transitions also call AdsManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour {
	
	[Header("UI Variables")]
	public static int currentMission;
	private int openLevel;

	[Header("UI Menus")]
	public GameObject mainmenu;
	public GameObject envselection;
	public GameObject settingPanel;
	public GameObject levelSelectionPanel;
	public GameObject levelSelectionPanel_1;
	public GameObject levelSelectionPanel_2;
	public GameObject StorePanel;
	public GameObject loadingPanel;
	public GameObject quitPanel;
	
	[Header("UI Locks")]
	public GameObject env;

	public Slider music;

	// Use this for initialization
	void Start () {
		AdsManager.Instance.ShowBannerAtTop();
		mainmenu.SetActive (true);
		envselection.SetActive (false);
		settingPanel.SetActive (false);
		levelSelectionPanel.SetActive (false);
		levelSelectionPanel_1.SetActive (false);
		levelSelectionPanel_2.SetActive (false);
		StorePanel.SetActive (false);
		loadingPanel.SetActive (false);
		quitPanel.SetActive (false);
		
	}
	
	// Update is called once per frame
	void Update () {


	}

	public void mmButtons(string buttonname)
	{ 
		if (buttonname == "Play")
		{ mainmenu.SetActive(false);
			envselection.SetActive(true);
			AdsManager.Instance.showchartbosst();
		}


		if (buttonname == "setting")
		{  settingPanel.SetActive(true);
			mainmenu.SetActive(false);
			envselection.SetActive(false);
			AdsManager.Instance.showchartbosst();
		}
		if (buttonname == "store")
		{ StorePanel.SetActive(true);
			mainmenu.SetActive(false);
			envselection.SetActive(false);
			AdsManager.Instance.showchartbosst();
		}
		

		
		// These are separate ifs run in order, so a panel turned on by one branch can match a
		// later check. The main-menu check comes first, so the quit prompt appears only if the
		// main menu was already showing. The level-panel branches come after the environment
		// branch, so reopening envselection does not fall through to the main menu.
		if (buttonname == "back")
		{
			if (mainmenu.activeSelf == true)
			{
				quitPanel.SetActive(true);	
			}
			if (settingPanel.activeSelf == true) {
				quitPanel.SetActive(false);
				settingPanel.SetActive (false);
				envselection.SetActive (false);
					mainmenu.SetActive (true);
				
				}
			if (envselection.activeSelf == true) {
				envselection.SetActive (false);
				settingPanel.SetActive (false);
				mainmenu.SetActive (true);
				quitPanel.SetActive (false);
				AdsManager.Instance.showchartbosst();
			}

			if (StorePanel.activeSelf == true)
			{envselection.SetActive(false);
				settingPanel.SetActive(false);
				StorePanel.SetActive(false);
				mainmenu.SetActive(true);
				quitPanel.SetActive(false);
			}
			
				
			if (levelSelectionPanel.activeSelf == true) {
				envselection.SetActive (true);
				settingPanel.SetActive (false);
				levelSelectionPanel.SetActive (false);
		
			quitPanel.SetActive (false);	
				}

			if (levelSelectionPanel_1.activeSelf == true) {
				envselection.SetActive (true);
				settingPanel.SetActive (false);
				levelSelectionPanel_1.SetActive (false);
				quitPanel.SetActive (false);
				}

			if (levelSelectionPanel_2.activeSelf == true) {
				envselection.SetActive (true);
				settingPanel.SetActive (false);
				levelSelectionPanel_2.SetActive (false);
				quitPanel.SetActive (false);
				AdsManager.Instance.showchartbosst();
				}
			}
		
		}



	public void EnvironmentSelection(int mission)
	{ 
		currentMission = mission;
		envselection.SetActive(false);
		// Only 0, 1 and 2 open a level panel; any other value just hides environment selection.
		if (currentMission == 0)
		{
			levelSelectionPanel.SetActive(true);
		}
		if (currentMission == 1)
		{
			levelSelectionPanel_1.SetActive(true);
		}
		if (currentMission == 2)
		{
			levelSelectionPanel_2.SetActive(true);
		}
		AdsManager.Instance.showchartbosst();
	}

	public void levelSelection(int levelSelected)
	{ 
		// The level number is offset by the mission index. For example, currentMission 2 with
		// button value 3 gives level_no 5.
		openLevel = currentMission + levelSelected;
		GameManager.level_no = openLevel;
		loadingPanel.SetActive(true);
	
		AdsManager.Instance.showchartbosst();
		StartCoroutine(loadingShow());
	}
		public void levelSelection_1(int levelSelected)
	{ openLevel = levelSelected;
		GameManager.level_no = openLevel;
		AdsManager.Instance.ShowInterstitial();
		StartCoroutine(loadingShow());
	}
	public void levelSelection_2(int levelSelected)
	{ openLevel = levelSelected;
		GameManager.level_no = openLevel;
		AdsManager.Instance.showchartbosst();
		StartCoroutine(loadingShow());
	}

	public IEnumerator loadingShow()
		{ 
		// Loads the scene whose build index follows the current one, then hides the loading panel
		// after five seconds of scaled time.
		Application.LoadLevel(Application.loadedLevel + 1);
		yield return new WaitForSeconds(5.0f);
		loadingPanel.SetActive(false);
	}

	public void yes()
	{Application.Quit();}

	/// <summary>
	/// Closes only the quit prompt; the main menu stays as it is.
	/// </summary>
	public void no()
	{quitPanel.SetActive(false);}

	public void more()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}

	public void rateUs()
	{Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.shootergame");}

	public void sound() 
	{
		// Slider values strictly above 0.5 unpause all audio; a value of 0.5 or below pauses it
		// globally through AudioListener.
		if (music.value > 0.5)
		{
			AudioListener.pause = false;
		}
		else
		{
			AudioListener.pause = true;
		}
	}

	public void privacyPolicy() 
	{
		Application.OpenURL("https://privacy.example/policy");

	}

}
