/*
 * Check both main menus. The IMGUI menu on the camera is driven by clicking drawn button styles.
 * The Canvas menu is driven by sending its handler messages, since the UI stub draws nothing. The
 * tests follow the paths from home through settings, quit, mission and level selection and the
 * store to loading scene 1, and also cover Escape handling, settings kept across sessions and
 * which level buttons unlock.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void ImguiMenuGoesFromHomeThroughSettingsQuitMissionsAndStoreToTheLevel () {
		Assert.Contains("play_btn", Buttons());
		// Each toggle saves a yes/no string, so one sound click and one music click mute both.
		Run("click settings_btn", "click sound_btn", "click music_btn", "click back_btn");
		Assert.Equal("yes", PlayerPrefs.GetString("Sound"));
		Assert.Equal("yes", PlayerPrefs.GetString("Music"));
		Assert.True(GameManager1.isSoundMute && GameManager1.isMusicMute);

		// Close opens the quit dialog and no closes it.
		Run("click close_btn");
		Assert.Contains("yes_btn", Buttons());
		Run("click no_btn");
		Assert.DoesNotContain("yes_btn", Buttons());

		Run("click play_btn");
		// With one level unlocked there is one open mission and two locked ones; inside, one level
		// is open and 14 are locked.
		Assert.Single(Buttons(), "mission_selection_btn");
		Assert.Equal(2, Buttons().Count(b => b == "missionb_selection_locked_btn"));
		Run("click mission_selection_btn");
		Assert.Single(Buttons(), "level_btn");
		Assert.Equal(14, Buttons().Count(b => b == "level_locked_btn"));

		// Choosing a level sets level_no and opens the store, whose play button loads scene 1.
		Run("click level_btn 1");
		Assert.Equal(1, GameManager.level_no);
		Assert.Contains("air_strike_btn", Buttons());
		Assert.DoesNotContain("level_btn", Buttons());
		Run("click play_btn");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, GameManager.level_no);
	}

	[Fact]
	public void MissionsOpenEveryFifteenLevelsAndLevelsFollowLevelsUnlocked () {
		// 15 unlocked levels fill mission one without opening mission two; 16 opens it with only
		// its first level (14 locked).
		PlayerPrefs.SetInt("levels_unlocked", 15);
		MainMenu();
		Run("click play_btn");
		Assert.Single(Buttons(), "mission_selection_btn");
		PlayerPrefs.SetInt("levels_unlocked", 16);
		MainMenu();
		Run("click play_btn");
		Assert.Equal(2, Buttons().Count(b => b == "mission_selection_btn"));
		Run("click mission_selection_btn 2");
		Assert.Equal(14, Buttons().Count(b => b == "level_locked_btn"));
		// Back, then mission one, shows all 15 levels open; button 12 starts level 12.
		Run("click back_btn", "click mission_selection_btn 1");
		Assert.Equal(15, Buttons().Count(b => b == "level_btn"));
		Run("click level_btn 12", "click play_btn");
		Assert.Equal(12, GameManager.level_no);
	}

	[Fact]
	public void StorePlayFromHomeStartsTheHighestUnlockedLevel () {
		PlayerPrefs.SetInt("levels_unlocked", 3);
		MainMenu();
		// Play from the store, reached from home, takes the highest unlocked level, here 3.
		Run("click store_btn", "click play_btn");
		Assert.Equal(3, GameManager.level_no);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void EscapeClosesTheTopOverlayFirstThenTogglesQuit () {
		// Escape from the level list returns to home. At home each Escape opens or closes the quit
		// dialog, and yes there asks the engine to quit.
		Run("click play_btn", "click mission_selection_btn", "keyup Escape");
		Assert.Contains("play_btn", Buttons());
		Run("click play_btn", "keyup Escape");
		Assert.Contains("play_btn", Buttons());
		Run("keyup Escape");
		Assert.Contains("yes_btn", Buttons());
		Run("keyup Escape");
		Assert.DoesNotContain("yes_btn", Buttons());
		Run("keyup Escape", "click yes_btn");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void SavedSettingsComeBackInTheNextSession () {
		Run("click settings_btn", "click sound_btn");
		// Reloading prefs and the menu stands in for a new session: sound stays muted, music does
		// not, and the buttons' style states show which is which.
		PlayerPrefs.Reload();
		MainMenu();
		Assert.True(GameManager1.isSoundMute);
		Assert.False(GameManager1.isMusicMute);
		main_menu menu = Get<main_menu>("Main Camera");
		Assert.Same(menu.sound_btn.active, menu.sound_btn.normal);
		Assert.Same(menu.music_btn.focused, menu.music_btn.normal);
		Run("click settings_btn", "click sound_btn");
		// A second sound click saves "no" and unmutes.
		Assert.Equal("no", PlayerPrefs.GetString("Sound"));
		Assert.False(GameManager1.isSoundMute);
	}

	[Fact]
	public void UguiMenuSwitchesPanelsAndLoadsTheGame () {
		mainMenu menu = Get<mainMenu>("Canvas");
		// Play prints an ad request and switches to environment selection; back returns to the
		// main panel.
		Assert.Contains("Ads: interstitial (Chartboost)", Output("send Canvas mmButtons Play"));
		Assert.True(menu.envselection.activeSelf && !menu.mainmenu.activeSelf);
		Run("send Canvas mmButtons back");
		Assert.True(menu.mainmenu.activeSelf && !menu.envselection.activeSelf && !menu.quitPanel.activeSelf);
		Run("send Canvas mmButtons setting", "send Canvas mmButtons back");
		Assert.True(menu.mainmenu.activeSelf && !menu.settingPanel.activeSelf);

		Run("send Canvas mmButtons back");
		Assert.True(menu.quitPanel.activeSelf);
		Run("send Canvas no");
		Assert.False(menu.quitPanel.activeSelf);
		Assert.Contains("OpenURL https://privacy.example/policy", Output("send Canvas privacyPolicy"));

		// A music slider value of 0.3 pauses the audio listener when sound is applied, and 0.8
		// resumes it.
		Run("send Canvas mmButtons setting", "send MusicSlider SetValueWithoutNotify 0.3", "send Canvas sound");
		Assert.True(AudioListener.pause);
		Run("send MusicSlider SetValueWithoutNotify 0.8", "send Canvas sound");
		Assert.False(AudioListener.pause);
		Run("send Canvas mmButtons back");

		Run("send Canvas mmButtons Play", "send Canvas EnvironmentSelection 1");
		Assert.True(menu.levelSelectionPanel_1.activeSelf && !menu.envselection.activeSelf);
		Run("send Canvas mmButtons back");
		Assert.True(menu.envselection.activeSelf && !menu.levelSelectionPanel_1.activeSelf);
		// Environment 2 with level button 3 sets level_no 5 and shows the loading panel; scene 1
		// loads on the next frame.
		Run("send Canvas EnvironmentSelection 2", "send Canvas levelSelection 3");
		Assert.Equal(5, GameManager.level_no);
		Assert.True(menu.loadingPanel.activeSelf);
		Run("frames 1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void UguiQuitEndsTheRun () {
		// Back from the main panel opens the quit panel, and yes asks the engine to quit.
		Run("send Canvas mmButtons back", "send Canvas yes");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void LevelButtonsOpenUpToTheLastLevelCleared () {
		Transform first = Get<levelUnlock>("Canvas").level.transform;
		Transform second = Get<levelUnlock>("Canvas").level_1.transform;
		// With no progress only the first button of the first group is interactable.
		Assert.True(first.GetChild(0).GetComponent<Button>().interactable);
		Assert.False(first.GetChild(1).GetComponent<Button>().interactable);

		// With currentlevel 16, all 15 buttons of the first group open, and so does the second
		// group's child 1 (level 17) but not child 2. The open buttons reach one past the saved
		// level, as at the start with level 1 open. The change shows after one frame.
		PlayerPrefs.SetInt("currentlevel", 16);
		Run("frames 1");
		Assert.All(Enumerable.Range(0, 15), c => Assert.True(first.GetChild(c).GetComponent<Button>().interactable));
		Assert.True(second.GetChild(1).GetComponent<Button>().interactable);
		Assert.False(second.GetChild(2).GetComponent<Button>().interactable);
	}
}
