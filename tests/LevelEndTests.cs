/*
 * Check how a level ends and the screens around play: winning by clearing the targets or by
 * reaching the flag, the rewards saved to PlayerPrefs, the pause menu, music muting and the
 * per-level constants. Levels are reached through Play's StartLevel. Results are read from drawn
 * labels and textures, from InGameGUI's mode (2 once a level is won or lost) and from saved prefs.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelEndTests : Play {

	[Fact]
	public void ClearingTheTargetsWinsWithScoresCoinsAndAnUnlock () {
		PlayerPrefs.SetInt("air_strike_count", 5);
		StartLevel();
		// Level 1 wants 9 soldiers and a helicopter: one air strike at a time takes them as they come.
		for (int i = 0; i < 120 && Gui.Mode == 0; i++) {
			Run("frames 30");
			// A strike is called only when no jet is out and there is something to hit: four
			// soldiers or a helicopter.
			if ((Alive().Length >= 4 || GameObject.Find("heli") != null) && Count("jet(Clone)") == 0) {
				Run("click air_strike_btn");
			}
		}
		Assert.Equal(2, Gui.Mode);
		Assert.True(Drawn("game_won_bg"));
		// Coins are 10 per soldier and 25 per helicopter, so 9 soldiers and one helicopter give 90
		// + 25 = 115.
		int coins = GameManager.soldier_killed * 10 + GameManager.heli_destroyed * 25;
		Assert.Contains((GameManager.soldier_killed * 10).ToString(), Labels());
		Assert.Contains("15", Labels());
		Assert.Contains("25", Labels());
		Assert.Contains(coins.ToString(), Labels());
		Assert.Equal(coins, PlayerPrefs.GetInt("total_coins"));
		// Winning level 1 unlocks level 2 and saves currentlevel 1.
		Assert.Equal(2, PlayerPrefs.GetInt("levels_unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentlevel"));

		// Next reloads scene 1 for level 2 and opens on its briefing, mode -1.
		Run("click next_btn");
		Assert.Equal(2, GameManager.level_no);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(-1, Gui.Mode);
		Assert.Contains("2", Labels());
	}

	[Fact]
	public void TheFlagRisesOnceBothTargetsAreMetAndReachingItWins () {
		PlayerPrefs.SetInt("levels_unlocked", 3);
		PlayerPrefs.SetInt("currentlevel", 2);
		MainMenu();
		StartLevel();
		Run("frames 150");
		// The flag waits until both counters are met: 9 soldiers alone raise nothing, and adding
		// one helicopter does.
		GameManager.soldier_killed = 9;
		Run("frames 5");
		Assert.Equal(0, Count("flag(Clone)"));
		GameManager.heli_destroyed = 1;
		Run("frames 5");
		Assert.Equal(1, Count("flag(Clone)"));
		// At speed 30 the player reaches the flag in 75 frames and wins level 1. This leaves the
		// higher saved levels_unlocked 3 and currentlevel 2 unchanged.
		Get<PlayerMover>("Player").Speed = 30;
		Run("frames 75");
		Assert.Equal(1, Count("flag(Clone)"));
		Assert.Equal(2, Gui.Mode);
		Assert.True(Drawn("game_won_bg"));
		Assert.Equal(3, PlayerPrefs.GetInt("levels_unlocked"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentlevel"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndOffersRestartAndHome () {
		StartLevel();
		Run("click pause_btn");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameObject.Find("gui_buttons") == null);
		Assert.True(Drawn("pause_bg"));
		float z = Position("Player").z;
		Run("frames 30");
		Assert.Equal(z, Position("Player").z);

		Run("click resume_btn");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Gui.Mode);
		Assert.True(GameObject.Find("gui_buttons") != null);

		// Restart reloads scene 1 into its briefing. A tap, then pause and home, return to scene 0
		// and the main menu.
		Run("click pause_btn", "click restart_btn");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(-1, Gui.Mode);
		Run("click 640 400", "click pause_btn", "click home_btn");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("play_btn", Buttons());
	}

	[Fact]
	public void MuteSettingsSilenceTheMusicInBothScenesAndTheGameMusicSwitches () {
		AudioSource music = Get<AudioSource>("Main Camera");
		Assert.True(music.isPlaying);
		// Muting music in settings stops the menu camera's music, and the level's camera music
		// stays silent too.
		Run("click settings_btn", "click music_btn");
		Assert.False(music.isPlaying);
		Run("click back_btn");
		StartLevel();
		Assert.False(Get<AudioSource>("Main Camera").isPlaying);

		ingame_music game_music = Get<ingame_music>("ingame_music");
		AudioSource source = game_music.GetComponent<AudioSource>();
		// change_music 2 switches the in-game source to clip2 and plays it; 1 switches back to
		// clip1.
		Run("send ingame_music change_music 2");
		Assert.Same(game_music.clip2, source.clip);
		Assert.True(source.isPlaying);
		Run("send ingame_music change_music 1");
		Assert.Same(game_music.clip1, source.clip);
	}

	[Fact]
	public void ConstantsGiveEachLevelsEnemiesAndAirStrikes () {
		// The enemy table answers for 30 and throws for 31, so 30 is its last valid index. Level 1
		// wants 9 enemies, as LevelManager also holds.
		Assert.Equal(31, GameConstants.GetTotalGameLevels());
		Assert.Equal(9, GameConstants.GetGameLevelEnemies(1));
		Assert.Equal(99, GameConstants.GetGameLevelEnemies(30));
		Assert.Equal(3, GameConstants.GAME_LEVEL_AIRSTRIKE[30]);
		Assert.Throws<IndexOutOfRangeException>(() => GameConstants.GetGameLevelEnemies(31));
		StartLevel();
		Assert.Equal(9, Get<LevelManager>("level_manager").number_of_enemies[1]);
	}
}
