using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scenes afresh, with no saved settings, loads the main menu and
/// drives the game with the example's typed commands.
/// </summary>
public abstract class Play : IDisposable {

	static Play () {
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
	}

	protected Play () {
		PlayerPrefs.DeleteAll();
		Billing.paid = false;
		GameManager.level_no = 0;
		mainMenu.currentMission = 0;
		UnityEngine.Random.InitState(7);
		Scenes.Register();
		MainMenu();
	}

	/// <summary>Loads the main menu and runs its first frame.</summary>
	protected static void MainMenu () {
		Engine.LoadScene(0);
		Run("frames 1");
	}

	/// <summary>No script threw while the test ran.</summary>
	public void Dispose () {
		Assert.Empty(Engine.Errors);
	}

	protected static void Run (params string[] commands) {
		foreach (string c in commands) {
			Program.Run(c);
		}
	}

	/// <summary>What the commands printed.</summary>
	protected static string Output (params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			Run(commands);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static T Get<T> (string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static int Count (string name) {
		return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}

	protected static string[] Buttons () {
		return Engine.Draws.Where(d => d.kind == "button").Select(d => d.style).ToArray();
	}

	protected static string[] Labels () {
		return Engine.Draws.Where(d => d.kind == "label").Select(d => d.text).ToArray();
	}

	protected static bool Drawn (string texture) {
		return Engine.Draws.Any(d => d.kind == "texture" && d.text == texture);
	}

	protected static InGameGUI Gui {
		get { return Get<InGameGUI>("ingamegui"); }
	}

	/// <summary>From the main menu to a level's briefing, through missions, levels and the store.</summary>
	protected static void Briefing (int mission = 0, int level_button = 1) {
		Run("click play_btn", "click mission_selection_btn " + (mission + 1), "click level_btn " + level_button, "click play_btn", "frames 2");
	}

	/// <summary>The briefing, then the tap that starts the level.</summary>
	protected static void StartLevel (int mission = 0, int level_button = 1) {
		Briefing(mission, level_button);
		Run("click 640 400");
	}

	/// <summary>Soldiers not yet killed (a killed soldier's box is off until it is removed).</summary>
	protected static GameObject[] Alive () {
		return GameObject.FindGameObjectsWithTag("enemy_soldier").Where(g => g.GetComponent<BoxCollider>().enabled).ToArray();
	}

	protected static Vector3 Position (string name) {
		return GameObject.Find(name).transform.position;
	}
}
