// The host's part that Unity's scene files would play: builds scene 0 "main_menu" and scene 1
// "GamePlay" in code, with the objects, components, inspector values and prefabs the scripts use.
// Art is missing: every texture, material and audio clip is a blank placeholder, and GUI rects are
// laid out on a grid of the 1280x800 screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders run inside Engine's scene load while it is building, so no Awake runs until the whole
/// scene exists. Then Awake and OnEnable run in creation order, which is why the order of Make and
/// AddComponent calls below matters.
/// </summary>
public static class Scenes {

	/// <summary>Registers both scenes with the engine, as the build settings would.</summary>
	public static void Register () {
		// AddScene appends, so without Reset a second Register would put these scenes at indices 2
		// and 3 behind the old ones. Reset also destroys live objects and restarts the clock.
		Engine.Reset();
		// Build index follows call order: main_menu is 0, the scene Program loads first, and
		// GamePlay is 1. LoadLevel by name looks up these exact strings.
		Engine.AddScene("main_menu", MainMenu);
		Engine.AddScene("GamePlay", GamePlay);
	}

	/// <summary>
	/// x, y and z are local to the parent when one is given, else world coordinates.
	/// </summary>
	static GameObject Make (string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Engine.Prefab marks the object as a prefab, so it and every child fail IsLive. They never
	/// wake or update and serve only as Instantiate's source. The tag is set here so that clones
	/// copy it.
	/// </summary>
	static GameObject Prefab (string name, string tag = "Untagged") {
		GameObject g = Engine.Prefab(name);
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// cy lifts the box's centre. For example, size y 4.5 with cy 2 spans local y from -0.25 to
	/// 4.25.
	/// </summary>
	static void Box (GameObject g, bool trigger, float sx, float sy, float sz, float cy = 0) {
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.isTrigger = trigger;
		box.size = new Vector3(sx, sy, sz);
		box.center = new Vector3(0, cy, 0);
	}

	static GUISkin Skin () {
		GUISkin skin = new GUISkin { name = "skin" };
		// Scripts index customStyles directly (store uses 3, 4 and 6), so any index from 0 to 9
		// finds a style.
		skin.customStyles = Enumerable.Range(0, 10).Select(i => new GUIStyle { name = "custom_style_" + i }).ToArray();
		return skin;
	}

	/// <summary>
	/// What the inspector would hold for a GUI script: arrays of the given lengths (GUIStyles named
	/// after their field), a grid cell of 160x80 for each Rect still unset, and a blank placeholder
	/// for each texture, clip and material.
	/// </summary>
	static void Inspector (Component c, GUISkin skin, params (string field, int length)[] arrays) {
		// The counter is local, so each component's rects start again at the top-left cell.
		int cell = 0;
		// Eight 160-wide columns by ten 80-high rows fill 1280x800. x reads cell before the
		// increment in y. Cell 9 gives (160, 80), and cell 80 wraps back to (0, 0).
		Func<Rect> next = () => new Rect(cell % 8 * 160, cell++ / 8 % 10 * 80, 160, 80);
		// Every name must be a public instance field. Rect arrays get grid cells and any other
		// element type gets GUIStyles, so those fields must be GUIStyle arrays.
		foreach ((string field, int length) in arrays) {
			FieldInfo f = c.GetType().GetField(field);
			Type e = f.FieldType.GetElementType();
			f.SetValue(c, e == typeof(Rect) ? (object)Enumerable.Range(0, length).Select(i => next()).ToArray()
				: Enumerable.Range(0, length).Select(i => new GUIStyle { name = field }).ToArray());
		}
		// Arrays are set first, so this loop only sees single fields. A Rect of width 0 counts as
		// unset, so rects assigned before the call are kept. The shared skin always replaces any
		// GUISkin, other non-null values are skipped, and only null textures, clips and materials
		// get placeholders named after the field.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			object v = f.GetValue(c);
			if (f.FieldType == typeof(Rect) && ((Rect)v).width == 0) f.SetValue(c, next());
			else if (f.FieldType == typeof(GUISkin)) f.SetValue(c, skin);
			else if (v != null) continue;
			else if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D(64, 64) { name = f.Name });
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material { name = f.Name });
		}
	}

	/// <summary>
	/// Matches Screen.width and Screen.height.
	/// </summary>
	static readonly Rect full_screen = new Rect(0, 0, 1280, 800);

	static void MainMenu () {
		GUISkin skin = Skin();
		GameObject cam = Make("Main Camera", "MainCamera", null, 0, 1, -10);
		cam.AddComponent<Camera>();
		// main_menu and store share the camera object, because store's Play button sends
		// start_play to its own object.
		Inspector(cam.AddComponent<GameManager1>(), skin);
		Inspector(cam.AddComponent<main_menu>(), skin, ("hot_games_btn", 3), ("hot_games_btnR", 3), ("level_btnR", 16),
			("mission_selection_btn", 3), ("mission_selection_btnR", 3), ("shield_btn", 5), ("shield_btnR", 5));
		Inspector(cam.AddComponent<store>(), skin, ("deals_btn", 4), ("deals_btnR", 4));
		// This is the AudioSource that GameManager1 requires. Its clip is what GameManager1.Update
		// starts and stops with the music setting.
		cam.GetComponent<AudioSource>().clip = new AudioClip { name = "menu_music" };

		GameObject canvas = Make("Canvas");
		mainMenu menu = canvas.AddComponent<mainMenu>();
		levelUnlock unlock = canvas.AddComponent<levelUnlock>();
		menu.mainmenu = Make("MainMenuPanel", "Untagged", canvas);
		menu.envselection = Make("EnvSelectionPanel", "Untagged", canvas);
		menu.settingPanel = Make("SettingPanel", "Untagged", canvas);
		// Both scripts get the same panel object, so each acts on one set of level buttons.
		menu.levelSelectionPanel = unlock.level = LevelPanel("LevelSelectionPanel", canvas, 0);
		menu.levelSelectionPanel_1 = unlock.level_1 = LevelPanel("LevelSelectionPanel_1", canvas, 1);
		menu.levelSelectionPanel_2 = unlock.level_2 = LevelPanel("LevelSelectionPanel_2", canvas, 2);
		menu.StorePanel = Make("StorePanel", "Untagged", canvas);
		menu.loadingPanel = Make("LoadingPanel", "Untagged", canvas);
		menu.quitPanel = Make("QuitPanel", "Untagged", canvas);
		menu.env = unlock.env = Make("EnvLock", "Untagged", canvas);
		// The slider sits under the settings panel and starts at full volume.
		menu.music = Make("MusicSlider", "Untagged", menu.settingPanel).AddComponent<Slider>();
		menu.music.value = 1f;

		// Billing finds this receiver by the exact name "purchase_succeeded".
		Make("purchase_succeeded").AddComponent<purchase_succeeded>();
		// AdsManager's Awake sets the static instance, so AdsManager.Instance returns this object
		// instead of making one.
		Make("AdsManager", "ads_obj").AddComponent<AdsManager>();
	}

	/// <summary>15 level buttons; child c of mission m plays level m*15 + c + 1, and only the very
	/// first level is open before levelUnlock reads "currentlevel".</summary>
	static GameObject LevelPanel (string name, GameObject canvas, int mission) {
		// Mission 1, child 4 is named "Level 20" (1*15 + 4 + 1).
		GameObject panel = Make(name, "Untagged", canvas);
		for (int c = 0; c < 15; c++) {
			// Only mission 0's first button starts interactable.
			Make("Level " + (mission * 15 + c + 1), "Untagged", panel).AddComponent<Button>().interactable = mission == 0 && c == 0;
		}
		return panel;
	}

	static void GamePlay () {
		GUISkin skin = Skin();
		GameObject explosion = Prefab("explosion");
		explosion.AddComponent<destroy_after>();
		GameObject blood = Prefab("blood");
		// Blood goes after 1 second. The explosion keeps destroy_after's own default.
		blood.AddComponent<destroy_after>().destroy_time = 1;

		GameObject enemy_bullet = Prefab("enemy_bullet");
		Box(enemy_bullet, true, 0.5f, 0.5f, 0.5f);
		enemy_bullet.AddComponent<enemy_bullet_mover>();
		GameObject enemy_rocket = Prefab("enemy_rocket");
		Box(enemy_rocket, true, 0.5f, 0.5f, 1f);
		// The rocket differs from the bullet by is_rocket, 10 damage and an explosion on Active.
		enemy_rocket.AddComponent<enemy_bullet_mover>().is_rocket = true;
		enemy_rocket.GetComponent<enemy_bullet_mover>().damage = 10f;
		enemy_rocket.AddComponent<Damage>().Explosion = explosion;

		// Player projectiles carry the "Bullet" tag. This one's trigger box is 7 long along z, and
		// it deals 50 damage against the missile's 100.
		GameObject player_bullet = Prefab("player_bullet", "Bullet");
		Box(player_bullet, true, 0.5f, 0.5f, 7f);
		player_bullet.AddComponent<player_bullet_mover>();
		player_bullet.AddComponent<Damage>().Damage = 50;
		GameObject missile = Prefab("player_missile", "Bullet");
		Box(missile, true, 1f, 1f, 3f);
		missile.AddComponent<player_missile_mover>();
		missile.AddComponent<Damage>().Damage = 100;
		missile.GetComponent<Damage>().Explosion = explosion;

		// A soldier stands on the ground, 2.1 below the player; its box reaches the player's height.
		GameObject soldier = Prefab("enemy_soldier", "enemy_soldier");
		// The box spans y from -0.25 to 4.25 around the soldier, covering the player's 2.1.
		Box(soldier, true, 2f, 4.5f, 2f, 2f);
		soldier.AddComponent<Animator>();
		soldier.AddComponent<NavMeshAgent>();
		enemy_controller ec = soldier.AddComponent<enemy_controller>();
		ec.bullet_prefab = enemy_bullet;
		// The fire point is at 2.1, the player's height.
		ec.bullet_fire_pos = Make("fire_pos", "Untagged", soldier, 0, 2.1f, 0.5f).transform;
		ec.blood_prefab = blood;
		ec.blood_ins_pos = Make("blood_pos", "Untagged", soldier, 0, 2f, 0).transform;
		ec.air_strike_explosion = explosion;

		// The "Enemy" tag is what Damage.OnTriggerEnter and the rocket launcher's TargetTag look
		// for.
		GameObject heli = Prefab("helicopter", "Enemy");
		Box(heli, true, 10f, 4f, 10f);
		heli_controller hc = heli.AddComponent<heli_controller>();
		hc.weapon = Make("heli_weapon", "Untagged", heli, 0, -1, 2);
		Make("rotor", "Untagged", heli, 0, 2, 0).AddComponent<rotate>();
		hc.air_strike_explosion = explosion;
		enemy_weapon_controller hw = hc.weapon.AddComponent<enemy_weapon_controller>();
		hw.has_rocket = true;
		hw.fire_rate = 0.3f;
		hw.bullet_prefab = enemy_bullet;
		hw.rocket_prefab = enemy_rocket;
		// The weapon object's own transform is the spawn point.
		hw.bullet_pos = hc.weapon.transform;

		// Trains run 4 above the player; their Train_Killer reaches down to the player's height.
		GameObject train = Prefab("yellow train");
		Box(train, false, 3f, 4f, 14f);
		train.AddComponent<train_movetowords>();
		// At local y -4 the killer box sits level with the player, 5 behind the train's centre.
		Box(Make("Train_Killer", "Untagged", train, 0, -4f, -5f), false, 3f, 3f, 4f);

		GameObject flag = Prefab("flag");
		Box(flag, true, 60f, 10f, 2f);
		flag.AddComponent<FlagCollider>();
		GameObject jet = Prefab("jet");
		jet.AddComponent<air_strike_movement>();
		GameObject wreck = Prefab("destroyed_humvee");

		// The GUI object comes first: game_starter's Awake changes the Mode that InGameGUI's Awake sets.
		GameObject gui = Make("ingamegui", "ingamegui");
		// InGameGUI and store share this object, so store's start_play and make_game_play_false
		// messages reach InGameGUI.
		InGameGUI ig = gui.AddComponent<InGameGUI>();
		Inspector(ig, skin, ("win_label_R", 4), ("final_buttonsR", 3), ("failure_store_help", 4));
		Inspector(gui.AddComponent<GameManager>(), skin);
		Inspector(gui.AddComponent<store>(), skin, ("deals_btn", 4), ("deals_btnR", 4));

		// The player starts at x 401.5, between the train spawn points at 390 and 413.
		GameObject player = Make("Player", "Player", null, 401.5f, 2.1f, 0);
		Box(player, false, 1.5f, 3f, 1.5f);
		player.AddComponent<Animation>();
		player.AddComponent<PlayerMover>();
		player_damage_controller pd = player.AddComponent<player_damage_controller>();
		pd.damage_shower_texture = Make("damage_shower").AddComponent<GUITexture>();
		// As a child, the camera follows the player, 1.5 up and 4 behind.
		GameObject cam = Make("Main Camera", "MainCamera", player, 0, 1.5f, -4);
		cam.AddComponent<Camera>();
		Inspector(cam.AddComponent<GameManager1>(), skin);
		cam.GetComponent<AudioSource>().clip = new AudioClip { name = "game_music" };
		// Local y -2.1 puts Target at ground level, 30 ahead, moving with the player.
		Make("Target", "Untagged", player, 0, -2.1f, 30);
		Make("air_strike_start_pos", "air_strike_start_pos", player, -10, 30, -80);

		GameObject heat = Make("heatsound");
		heat.AddComponent<AudioSource>();
		GameObject steam = Make("SteamEffect", "Untagged", player);
		Make("steam_particles", "Untagged", steam);
		// The heat sound, steam effect and cooldown text are shared by both launchers.
		Text cool_down = Make("cool_down_text").AddComponent<Text>();

		// The gun is made last, so that WeaponLauncher.instance, which changeColo reads, is the gun.
		GameObject launcher = Make("RocketLauncher", "Untagged", player, 0.5f, 0, 0.5f);
		WeaponLauncher rockets = Launcher(launcher, missile, heat, steam, cool_down, skin);
		rockets.is_rocket_launcher = true;
		rockets.Seeker = true;
		rockets.TargetTag = new[] { "Enemy" };
		rockets.AimDirection = 0.5f;
		rockets.DistanceLock = 300f;
		rockets.FireRate = 0.5f;
		// One shot loaded at most.
		rockets.Ammo = rockets.AmmoMax = 1;
		ig.rocket_launcher_obj = launcher;
		GameObject gun_obj = Make("Gun", "Untagged", player, 0, 0, 0.8f);
		WeaponLauncher gun = Launcher(gun_obj, player_bullet, heat, steam, cool_down, skin);
		gun.player_bullet = player_bullet;
		// Thirty rounds, refilled over 1.5 seconds.
		gun.Ammo = gun.AmmoMax = 30;
		gun.ReloadTime = 1.5f;
		GameObject barrel = Make("barrel", "Untagged", gun_obj);
		// changeColo needs a Renderer on its object.
		barrel.AddComponent<Renderer>();
		barrel.AddComponent<changeColo>();

		enemy_spawner spawner = Make("Spawner", "enemy_spawner").AddComponent<enemy_spawner>();
		spawner.enemy_soldier_prefab = soldier;
		spawner.train_prefab = train;
		spawner.heli_prefab = heli;
		spawner.flag_prefab = flag;
		// Soldier targets per level come from GameConstants (its last entry serves levels 31 to 45).
		LevelManager levels = Make("level_manager", "level_manager").AddComponent<LevelManager>();
		// There are 46 entries, indices 0 to 45. Index 40 uses GetGameLevelEnemies(30).
		levels.number_of_enemies = Enumerable.Range(0, 46).Select(i => GameConstants.GetGameLevelEnemies(Math.Min(i, 30))).ToArray();
		// Index 0 gets no helicopters, index 1 gets 1, index 10 gets 2 and index 45 gets 5.
		levels.number_of_helis = Enumerable.Range(0, 46).Select(i => i == 0 ? 0 : 1 + i / 10).ToArray();
		Make("air_strike_controller", "air_strike_controller").AddComponent<store_item_controller>().jet = jet;
		Make("Train_1_Spawnpos", "Untagged", null, 390f, 0, 0);
		Make("Train_2_spawnpos", "Untagged", null, 413f, 0, 0);
		Make("gui_buttons", "gui_buttons").AddComponent<IngameController>();

		game_starter starter = Make("game_starter").AddComponent<game_starter>();
		// Set before Inspector, whose width check then keeps them.
		starter.statement_bgR = starter.touch_to_startR = full_screen;
		Inspector(starter, skin);
		starter.mission_1_Patches = Patches("mission_1_patch");
		starter.mission_2_Patches = Patches("mission_2_patch");
		starter.Direction_light_1 = Make("Direction_light_1");
		// Light 1 starts inactive and light 2 active.
		starter.Direction_light_1.SetActive(false);
		starter.Direction_light_2 = Make("Direction_light_2");
		ingame_music music = Make("ingame_music").AddComponent<ingame_music>();
		Inspector(music, skin);
		// Inspector must run first. Before it runs, clip1 is still null.
		music.GetComponent<AudioSource>().clip = music.clip1;
		// The gameplay scene needs its own receiver, because loading a scene destroys the menu's.
		Make("purchase_succeeded").AddComponent<purchase_succeeded>();

		// The humvee waits ahead, left of the player, and drives toward the Target in front of the player.
		GameObject humvee = Make("humvee", "Enemy", null, 395f, 0, 60f);
		// The box spans y 0 to 3 above the humvee's ground position.
		Box(humvee, true, 3f, 3f, 5f, 1.5f);
		humvee.AddComponent<NavMeshAgent>();
		humvee_controller hv = humvee.AddComponent<humvee_controller>();
		hv.destroyed_car = wreck;
		hv.air_strike_explosion = explosion;
		hv.weapon = Make("humvee_weapon", "Untagged", humvee, 0, 2f, 1f);
		Make("turret", "Untagged", humvee, 0, 2.5f, 0).AddComponent<look_at_player>();
		enemy_weapon_controller hvw = hv.weapon.AddComponent<enemy_weapon_controller>();
		hvw.fire_rate = 0.3f;
		hvw.bullet_prefab = enemy_bullet;
		hvw.bullet_pos = hv.weapon.transform;
	}

	/// <summary>
	/// Inspector runs before the caller's settings, so values set afterwards replace its defaults.
	/// Missile is a GameObject, which Inspector leaves null.
	/// </summary>
	static WeaponLauncher Launcher (GameObject g, GameObject missile, GameObject heat, GameObject steam, Text cool_down, GUISkin skin) {
		WeaponLauncher w = g.AddComponent<WeaponLauncher>();
		Inspector(w, skin);
		w.Missile = missile;
		w.heatsound = heat;
		w.SteamEffect = steam;
		w.coolDownText = cool_down;
		return w;
	}

	/// <summary>
	/// Three objects named name_0 to name_2, all inactive. During the build, SetActive triggers
	/// nothing.
	/// </summary>
	static GameObject[] Patches (string name) {
		return Enumerable.Range(0, 3).Select(i => {
			GameObject g = Make(name + "_" + i);
			g.SetActive(false);
			return g;
		}).ToArray();
	}
}
