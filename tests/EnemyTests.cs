/*
 * Drive the level scene with typed commands and check how enemies arrive and behave: the briefing
 * pause, wave timers and caps, soldiers, trains, helicopters and the humvee, and how each kind of
 * kill is counted. Each test starts from the main menu that Play sets up and reaches a level with
 * Briefing or StartLevel. It then advances frames and reads the scene through Alive, Count, Get
 * and the GameManager counters. The Play constructor seeds Random with 7 and wipes saved prefs,
 * and the fixed frame counts below rely on that same start each time.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnemyTests : Play {

	[Fact]
	public void BriefingShowsTheLevelAndHoldsTheGameUntilATap () {
		Briefing();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(-1, Gui.Mode);
		Assert.Contains("1", Labels());
		Assert.True(GameObject.Find("mission_1_patch_2") != null && GameObject.Find("Direction_light_1") != null);
		float z = Position("Player").z;
		Run("frames 30");
		Assert.Equal(z, Position("Player").z);
		Assert.Empty(Alive());

		// A tap anywhere ends the briefing: time runs at 1 and the GUI goes to mode 0, the playing
		// mode the other tests wait on.
		Run("click 640 400");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Gui.Mode);
		Assert.DoesNotContain("touch_to_start", Buttons());
	}

	[Fact]
	public void BriefingOfASceneWithPlayItIsCheckedAlsoEndsOnATap () {
		// GamePlay is private and static on Scenes, so reflection reaches it. The added scene
		// builds the same level, then sets play_it_is on its game_starter before any frame runs,
		// and LoadScene(2) is expected to open it.
		MethodInfo game_play = typeof(Scenes).GetMethod("GamePlay", BindingFlags.NonPublic | BindingFlags.Static);
		Engine.AddScene("GamePlay, play_it_is", () => {
			game_play.Invoke(null, null);
			Object.FindObjectsOfType<game_starter>()[0].play_it_is = true;
		});
		Engine.LoadScene(2);
		Run("frames 1", "click 640 400");
		Assert.Empty(Engine.Errors);
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("touch_to_start", Buttons());
	}

	[Fact]
	public void LevelsPastFifteenGetTheSecondMissionsScenery () {
		// With 16 levels unlocked the second mission opens. Its first button (mission index 1,
		// button 1) is level 16, so mission one covers levels 1 to 15.
		PlayerPrefs.SetInt("levels_unlocked", 16);
		MainMenu();
		Briefing(1, 1);
		Assert.Equal(16, GameManager.level_no);
		Assert.Contains("16", Labels());
		Assert.True(GameObject.Find("mission_2_patch_2") != null && GameObject.Find("mission_1_patch_0") == null);
		Assert.True(GameObject.Find("Direction_light_2") == null);
		Assert.Equal(86f / 255f, RenderSettings.fogColor.r, 3);
	}

	[Fact]
	public void WavesBringSoldiersTrainsAndHelicoptersOnTheirTimersUpToTheCap () {
		// Frame counts add up from the start tap. At 100 frames there are two soldiers and at 220
		// there are four. The train comes between 220 and 640, the helicopter between 640 and
		// 1240, and at 2140 there is still one helicopter.
		StartLevel();
		Run("frames 100");
		Assert.Equal(2, Alive().Length);
		Run("frames 120");
		Assert.Equal(4, Alive().Length);
		Assert.Equal(0, Count("yellow train(Clone)"));
		Run("frames 420");
		Assert.Equal(1, Count("yellow train(Clone)"));
		Assert.Equal(0, Count("heli"));
		Run("frames 600");
		Assert.Equal(1, Count("heli"));
		Run("frames 900");
		Assert.Equal(1, Count("heli"));
	}

	[Fact]
	public void HigherLevelsBringBiggerWavesAndHarderBullets () {
		// Level 10 (mission 0, button 10) has six soldiers after 100 frames instead of level one's
		// two, and its bullets carry 4 damage.
		PlayerPrefs.SetInt("levels_unlocked", 10);
		MainMenu();
		StartLevel(0, 10);
		Run("frames 100");
		Assert.Equal(6, Alive().Length);
		Run("frames 300");
		enemy_bullet_mover bullet = Object.FindObjectsOfType<enemy_bullet_mover>().First();
		Assert.Equal(4f, bullet.damage);
	}

	[Fact]
	public void SoldiersRunInShootThePlayerAndFallToGunfire () {
		StartLevel();
		Run("frames 100");
		GameObject soldier = Alive()[0];
		Vector3 start = soldier.transform.position;
		Assert.True(soldier.GetComponent<Animator>().GetBool("Run"));
		// Over 600 frames the first soldier must move more than 20 units toward lower z, and its
		// shots must print a player damage total of -98.
		string shots = Output("frames 600");
		Assert.True(soldier.transform.position.z < start.z - 20);
		Assert.Contains("overall_damage_player: -98", shots);

		// Six Gun shots 7 frames apart must kill at least one soldier. The killed soldier's box
		// collider is off, which drops it from Alive, so the count falls below four.
		for (int i = 0; i < 6; i++) {
			Run("send Gun Shoot", "frames 7");
		}
		Assert.True(GameManager.soldier_killed >= 1);
		Assert.True(Alive().Length < 4);
	}

	[Fact]
	public void SoldierKilledBeforeItsShotLeavesFiresNothing () {
		StartLevel();
		GameObject soldier = null;
		// Frames advance one at a time until some soldier's Shoot flag is set, so the kill lands
		// after the shot has begun but before any bullet leaves.
		while (soldier == null) {
			Run("frames 1");
			soldier = Alive().FirstOrDefault(s => s.GetComponent<Animator>().GetBool("Shoot"));
		}
		Transform muzzle = soldier.GetComponent<enemy_controller>().bullet_fire_pos;
		soldier.SendMessage("die_with_air_strike");
		// For 30 frames no enemy bullet may come within 0.1 of the dead soldier's muzzle.
		for (int i = 0; i < 30; i++) {
			Run("frames 1");
			Assert.DoesNotContain(Object.FindObjectsOfType<enemy_bullet_mover>(), b => Vector3.Distance(b.transform.position, muzzle.position) < 0.1f);
		}
	}

	[Fact]
	public void SoldiersKilledWhileRunningFallWhereTheyAre () {
		StartLevel();
		Run("frames 100");
		// Five damage messages go to the first running soldier and an air-strike message to the
		// second. Positions are taken one frame later, after the deaths take effect, and 30 more
		// frames must leave every soldier in this array where it was.
		GameObject[] running = Alive().Where(s => s.GetComponent<Animator>().GetBool("Run")).ToArray();
		for (int i = 0; i < 5; i++) {
			running[0].SendMessage("damage");
		}
		running[1].SendMessage("die_with_air_strike");
		Run("frames 1");
		Vector3[] at = running.Select(s => s.transform.position).ToArray();
		Run("frames 30");
		Assert.Equal(at, running.Select(s => s.transform.position));
		Assert.True(running[0].GetComponent<Animator>().GetBool("Die"));
	}

	[Fact]
	public void RocketHitOnASoldierKillsTheSoldiersWithinFifteenUnits () {
		StartLevel();
		Run("frames 300");
		GameObject hit = Alive()[0];
		Vector3 at = hit.transform.position;
		// The count includes the hit soldier itself at distance 0. If two soldiers lie within 15
		// units, the rocket must kill exactly 2 and leave 2 of the four, and the missile is gone
		// after one frame.
		int near = Alive().Count(s => Vector3.Distance(s.transform.position, at) <= 15);
		Object.Instantiate(Get<WeaponLauncher>("RocketLauncher").Missile, at, Quaternion.identity);
		Run("frames 1");
		Assert.Equal(near, GameManager.soldier_killed);
		Assert.Equal(4 - near, Alive().Length);
		Assert.All(Alive(), s => Assert.True(Vector3.Distance(s.transform.position, at) > 15));
		Assert.Equal(0, Count("player_missile(Clone)"));
	}

	[Fact]
	public void TrainRunsOverASoldierWithoutCountingAKill () {
		StartLevel();
		Run("frames 100");
		GameObject soldier = Alive()[0];
		GameObject train = Get<enemy_spawner>("Spawner").train_prefab;
		// The train is placed 4 up and 12 further along z from the soldier. Trains move toward
		// lower z, so it runs over him: he plays Train, no kill is counted, and 160 frames in he
		// is destroyed.
		Object.Instantiate(train, soldier.transform.position + new Vector3(0, 4, 12), Quaternion.identity);
		Run("frames 60");
		Assert.True(soldier.GetComponent<Animator>().GetBool("Train"));
		Assert.Equal(0, GameManager.soldier_killed);
		Run("frames 100");
		Assert.True(soldier == null);
	}

	[Fact]
	public void HelicopterFliesInHoversAndFires () {
		StartLevel();
		// At frame 1230 the helicopter is on its way in and must close more than 20 units in z
		// over 150 frames. After 900 more its z stays fixed for 300 frames, while any bullet above
		// height 5 counts as its fire.
		Run("frames 1230");
		Transform heli = GameObject.Find("heli").transform;
		float z = heli.position.z;
		Run("frames 150");
		Assert.True(heli.position.z < z - 20);
		Run("frames 900");
		z = heli.position.z;
		bool fired = false;
		for (int i = 0; i < 300; i++) {
			Run("frames 1");
			fired |= Object.FindObjectsOfType<enemy_bullet_mover>().Any(b => b.transform.position.y > 5);
		}
		Assert.Equal(z, heli.position.z);
		Assert.True(fired);
		Transform rotor = GameObject.Find("rotor").transform;
		// The rotor turns π/18 radians (10 degrees) per frame, so two facings one frame apart have
		// a dot product of cos 10°, about 0.985.
		Vector3 blades = rotor.localRotation * Vector3.forward;
		Run("frames 1");
		Assert.Equal(System.Math.Cos(System.Math.PI / 18), Vector3.Dot(blades, rotor.localRotation * Vector3.forward), 3);
	}

	[Fact]
	public void AHelicopterTurnWithTwoUpKeepsItsPlaceUnderTheCap () {
		// Level 20 is mission 1, button 5. A medic kit every 300 frames keeps the player alive. At
		// round 6 (2100 frames) two helicopters are up and one is blown up, and at 3000 frames the
		// count is back to two and no higher.
		PlayerPrefs.SetInt("levels_unlocked", 20);
		MainMenu();
		StartLevel(1, 5);
		for (int i = 0; i < 10; i++) {
			Run("frames 300", "send Player use_medic_kit");
			if (i == 6) {
				Assert.Equal(2, Count("heli"));
				Run("send heli explode");
			}
		}
		Assert.Equal(2, Count("heli"));
	}

	[Fact]
	public void HelicopterFallsOnTheTwentySixthHitAndCountsOnce () {
		// 25 hits of 4 (100 damage) leave the helicopter flying; the 26th (104) brings it down.
		// The extra explode message must not add a second count or a second explosion.
		StartLevel();
		Run("frames 1230");
		for (int i = 0; i < 25; i++) {
			Run("send heli damage 4");
		}
		Run("frames 1");
		Assert.True(GameObject.Find("heli") != null);
		Run("send heli damage 4", "send heli explode", "frames 1");
		Assert.True(GameObject.Find("heli") == null);
		Assert.Equal(1, GameManager.heli_destroyed);
		Assert.Equal(1, Count("explosion(Clone)"));
	}

	[Fact]
	public void HumveeDrivesStopsFiresAndLeavesAWreck () {
		// Within 60 frames the humvee moves over 5 units toward lower z. By frame 360 it has
		// stopped, and for 30 frames it stays put while a bullet shows within 4 units of its
		// weapon.
		StartLevel();
		Transform humvee = GameObject.Find("humvee").transform;
		Vector3 start = humvee.position;
		Run("frames 60");
		Assert.True(humvee.position.z < start.z - 5);
		Run("frames 300");
		Vector3 stopped = humvee.position;
		Transform weapon = GameObject.Find("humvee_weapon").transform;
		bool fired = false;
		for (int i = 0; i < 30; i++) {
			Run("frames 1");
			fired |= Object.FindObjectsOfType<enemy_bullet_mover>().Any(b => Vector3.Distance(b.transform.position, weapon.position) < 4);
		}
		Assert.Equal(stopped, humvee.position);
		Assert.True(fired);
		Transform turret = GameObject.Find("turret").transform;
		// A cosine over 0.99 between the turret's forward and the direction to the player keeps
		// its aim within about 8 degrees of him.
		Assert.True(Vector3.Dot(turret.forward, (Position("Player") - turret.position).normalized) > 0.99f);

		Run("click air_strike_btn", "frames 90");
		Wrecked(humvee);
	}

	/// <summary>
	/// Shared check for a destroyed humvee: the object is gone, exactly one wreck clone exists and
	/// the humvee counter reads 1.
	/// </summary>
	static void Wrecked (Object humvee) {
		Assert.True(humvee == null);
		Assert.Equal(1, Count("destroyed_humvee(Clone)"));
		Assert.Equal(1, GameManager.humvee_destroyed);
	}

	[Fact]
	public void LaunchedRocketBlowsUpTheVehicleItEntersButAnEnemyRocketDoesNot () {
		StartLevel();
		GameObject humvee = GameObject.Find("humvee");
		GameObject heli = Get<enemy_spawner>("Spawner").heli_prefab;
		// The enemy rocket comes from the helicopter weapon's prefab. Spawned on the humvee, it
		// must leave it standing for 75 frames, while the player's launcher wrecks it within 60.
		GameObject enemy_rocket = heli.GetComponent<heli_controller>().weapon.GetComponent<enemy_weapon_controller>().rocket_prefab;
		Object.Instantiate(enemy_rocket, humvee.transform.position, Quaternion.identity);
		Run("frames 75");
		Assert.True(humvee != null);

		Run("send RocketLauncher Shoot", "frames 60");
		Wrecked(humvee);
	}

	[Fact]
	public void TrainRunsSlowsNearThePlayerAndCrushesHimInItsLane () {
		StartLevel();
		// Holding Left for 70 frames puts the player in the train's lane. At that point the train
		// moves 7 units per 30 frames. Within 30 units of the player it slows to under 5 per 30
		// frames, and 200 frames later the player's Animation plays and the lose screen shows.
		Run("key LeftArrow 70", "frames 540");
		Transform train = GameObject.Find("yellow train(Clone)").transform;
		float z = train.position.z;
		Run("frames 30");
		Assert.Equal(7f, z - train.position.z, 0);
		while (Vector3.Distance(train.position, Position("Player")) > 30) {
			Run("frames 1");
		}
		z = train.position.z;
		Run("frames 30");
		Assert.True(z - train.position.z < 5);
		Run("frames 200");
		Assert.True(Get<Animation>("Player").isPlaying);
		Assert.Equal(2, Gui.Mode);
		Assert.True(Drawn("game_lost_bg"));
	}

	[Fact]
	public void TrainCrushesThePlayerWithNoDamageOverlaySet () {
		StartLevel();
		// With the overlay texture null the crush must still end the game, and Dispose still finds
		// no script errors.
		Get<player_damage_controller>("Player").damage_shower_texture = null;
		Object.Instantiate(Get<enemy_spawner>("Spawner").train_prefab, Position("Player") + new Vector3(0, 4, 20), Quaternion.identity);
		Run("frames 150");
		Assert.True(Get<Animation>("Player").isPlaying);
		Assert.Equal(2, Gui.Mode);
	}

	[Fact]
	public void TrainsStopBesideThePlayerOnceTheFlagIsUp () {
		StartLevel();
		Run("frames 620");
		Transform train = GameObject.Find("yellow train(Clone)").transform;
		// Setting the counters to level one's targets of 9 soldiers and one helicopter raises the
		// flag. 600 frames later the train stands still within 15 units of the player.
		GameManager.soldier_killed = 9;
		GameManager.heli_destroyed = 1;
		Run("frames 600");
		float z = train.position.z;
		Run("frames 30");
		Assert.Equal(z, train.position.z);
		Assert.True(Vector3.Distance(train.position, Position("Player")) < 15);
	}
}
