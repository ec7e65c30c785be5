/*
 * Check the player's side of play: hits and their cool-down, armour, steering by keys and HUD
 * buttons, the gun's ammo, reload and overheat, rocket counts and how they carry over through
 * PlayerPrefs, and the HUD air strike and medic kit. Each test starts a level through Play and
 * reads health and counts from drawn labels, InGameGUI and saved prefs.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play {

	[Fact]
	public void HitsLandOncePerCoolDownAndDeathShowsTheLoseScreen () {
		StartLevel();
		// Hits of 20 and 5 in the same frame lower health from 100 to 80, so the second is lost to
		// the cool-down. Forty frames later, hits of 5 and 12 show 63.
		Run("send Player make_damage 20", "send Player make_damage 5", "frames 1");
		Assert.Contains("80", Labels());
		Run("frames 40", "send Player make_damage 5", "send Player make_damage 12", "frames 1");
		Assert.Contains("63", Labels());

		// Death sets mode 2 and timeScale 0 and shows the lose screen, with no coins and no unlock
		// saved.
		Run("send Player make_damage 200", "frames 1");
		Assert.Equal(2, Gui.Mode);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Drawn("game_lost_bg"));
		Assert.Contains("restart_btn", Buttons());
		Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("levels_unlocked"));
	}

	[Fact]
	public void SelectedArmourHoldsForOneLevelAndWearsItsShield () {
		// With armour 2 selected, health shows 140, shield_2 goes from 5 to 2, and the choice
		// resets to -1 so it lasts one level. Even 239 damage keeps play in mode 0.
		PlayerPrefs.SetInt("armour_selected", 2);
		PlayerPrefs.SetInt("shield_2", 5);
		StartLevel();
		Assert.Contains("140", Labels());
		Assert.Equal(2, PlayerPrefs.GetInt("shield_2"));
		Assert.Equal(-1, PlayerPrefs.GetInt("armour_selected"));
		Run("send Player make_damage 239", "frames 1");
		Assert.Equal(0, Gui.Mode);
	}

	[Fact]
	public void ArrowKeysMoveThePlayerWithinTheTrack () {
		StartLevel();
		// 30 frames of Left reach x 396.5; 300 frames of Right stop between 422.5 and 422.7, the
		// track's edge.
		Run("key LeftArrow 30");
		Assert.Equal(396.5f, Position("Player").x, 1);
		Run("key RightArrow 300");
		Assert.InRange(Position("Player").x, 422.5f, 422.7f);
	}

	[Fact]
	public void MovementButtonsSteerThePlayerWhoKeepsMovingForward () {
		StartLevel();
		Vector3 start = Position("Player");
		// 30 frames held and 30 released move the player 5 units left and 2 along z. Held for 300
		// more, he stops near x 380.4.
		Run("send gui_buttons Left_Pressed", "frames 30", "send gui_buttons Left_Released", "frames 30");
		Assert.Equal(start.x - 5f, Position("Player").x, 1);
		Assert.Equal(start.z + 2f, Position("Player").z, 1);
		Run("send gui_buttons Left_Pressed", "frames 300");
		Assert.InRange(Position("Player").x, 380.3f, 380.5f);
	}

	[Fact]
	public void GunKeepsItsRateReloadsAndOverheatsAfterAHundredShots () {
		StartLevel();
		WeaponLauncher gun = Get<WeaponLauncher>("Gun");
		Material barrel = Get<Renderer>("barrel").material;
		// Two shots sent back to back take one round, leaving 29.
		Run("send Gun Shoot", "send Gun Shoot");
		Assert.Equal(29, gun.Ammo);
		bool reloaded = false;
		// Shots 7 frames apart continue until 100 are counted; the magazine runs out on the way,
		// so a reload is seen.
		while (gun.Counter < 100) {
			Run("frames 7", "send Gun Shoot");
			reloaded |= gun.Reloading;
		}
		Assert.True(reloaded);
		Run("frames 1");
		Assert.Contains("label \"Gun OverHeated wait Cooling Down 5.0s\" cool_down_text", Output("screen"));
		Assert.Equal(Color.red, barrel.color);

		// After 160 frames the counter is 0 and the overheat text is gone. One shot then counts 1,
		// and the barrel is white again.
		Run("frames 160");
		Assert.Equal(0, gun.Counter);
		Assert.DoesNotContain("OverHeated", Output("screen"));
		Run("send Gun Shoot", "frames 160");
		Assert.Equal(1, gun.Counter);
		Assert.Equal(Color.white, barrel.color);
	}

	[Fact]
	public void RocketsCountTheLevelAndSavedMissilesAndALockedOneDownsTheHelicopter () {
		PlayerPrefs.SetInt("saved_missiles", 2);
		StartLevel();
		// The 2 saved missiles plus the level's own make 4. One locked shot at frame 1400 downs
		// the helicopter, leaving 3.
		Assert.Equal(4, Gui.rocket_remaining);
		Run("frames 1400", "send RocketLauncher Shoot", "frames 120");
		Assert.True(GameObject.Find("heli") == null);
		Assert.Equal(1, GameManager.heli_destroyed);
		Assert.Equal(3, Gui.rocket_remaining);
		Assert.Contains("3", Labels());
	}

	[Fact]
	public void StoreRefreshHandsTheLauncherOnlyTheMissilesBoughtSinceTheLastRefresh () {
		PlayerPrefs.SetInt("saved_missiles", 2);
		PlayerPrefs.SetInt("total_coins", 30);
		StartLevel();
		// The first refresh adds nothing and a shot leaves 3. One missile bought with the 30
		// coins, then two refreshes, give 4, so the bought missile is added once.
		Run("send ingamegui refresh_values", "frames 30", "send RocketLauncher Shoot");
		Assert.Equal(3, Gui.rocket_remaining);
		Get<store>("ingamegui").is_store_selected = true;
		Run("frames 1", "click missile_btn", "click back_btn", "send ingamegui refresh_values", "send ingamegui refresh_values");
		Assert.Equal(4, Gui.rocket_remaining);
	}

	[Fact]
	public void LauncherStopsAtZeroAndTheLevelEndKeepsTheFewerMissiles () {
		PlayerPrefs.SetInt("saved_missiles", 1);
		StartLevel();
		// One saved missile plus the level's make 3, spent by three shots; a fourth spawns no
		// missile.
		for (int i = 0; i < 3; i++) {
			Run("frames 40", "send RocketLauncher Shoot");
		}
		Assert.Equal(0, Gui.rocket_remaining);
		int missiles = Count("player_missile(Clone)");
		Run("send RocketLauncher Shoot");
		Assert.Equal(missiles, Count("player_missile(Clone)"));
		// Losing saves the remaining 0 as saved_missiles.
		Run("send Player make_damage 500", "frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("saved_missiles"));
	}

	[Fact]
	public void HudAirStrikeClearsTheSoldiersAndBringsTheNextWavesForward () {
		StartLevel();
		// At frame 240 four soldiers are up. The strike sends one jet, saves air_strike_count 0
		// and kills all four within 70 frames, and after a second strike two soldiers are up 100
		// frames later.
		Run("frames 240");
		Assert.Equal(4, Alive().Length);
		Run("click air_strike_btn");
		Assert.Equal(1, Count("jet(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("air_strike_count"));
		Run("frames 70");
		Assert.Empty(Alive());
		Assert.Equal(4, GameManager.soldier_killed);
		Run("click air_strike_btn");
		Assert.Equal(1, Count("jet(Clone)"));
		Run("frames 100");
		Assert.Equal(2, Alive().Length);
	}

	[Fact]
	public void HudMedicKitRestoresHealthOnce () {
		StartLevel();
		// 150 damage leaves 50 and the kit brings it back to 100, saving medic_pack_count 0. After
		// a further hit of 30, a second click leaves 70, so the kit works once.
		Run("send Player make_damage 150", "frames 1");
		Assert.Contains("50", Labels());
		Run("click medic_pack_btn");
		Assert.Contains("100", Labels());
		Assert.DoesNotContain("50", Labels());
		Assert.Equal(0, PlayerPrefs.GetInt("medic_pack_count"));
		Run("frames 40", "send Player make_damage 30", "click medic_pack_btn");
		Assert.Contains("70", Labels());
	}
}
