// The example host: builds the game's scenes, loads the first and runs frames from commands typed
// on standard input, one a line. The scripts' own output (and the ads and billing stand-ins') is
// printed as it happens; each command is echoed first. A click runs the frame that takes it and one
// more, so that the screen shows what it led to. End of input, or Application.Quit, ends it.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	const string Usage = "commands: frames N | click X Y | click STYLE [N] | key NAME N | keyup NAME | send OBJECT MESSAGE [ARG] | screen | objects [TAG] | prefs";

	public static void Main () {
		Scenes.Register();
		Engine.LoadScene(0);
		Console.WriteLine(Usage);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			Run(line);
		}
	}

	static void Frames (int n) {
		for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Step();
	}

	/// <summary>Runs one typed command.</summary>
	public static void Run (string line) {
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int n;
		switch (w[0]) {
			case "frames" when w.Length == 2 && int.TryParse(w[1], out n):
				Frames(n);
				break;
			case "click" when w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
					&& float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
				Engine.Click(x, y);
				Frames(2);
				break;
			case "click" when w.Length == 2 || w.Length == 3 && int.TryParse(w[2], out n):
				int index = w.Length == 3 ? int.Parse(w[2]) : 1;
				Draw[] buttons = Engine.Draws.Where(d => d.kind == "button" && d.style == w[1]).ToArray();
				if (index < 1 || index > buttons.Length) {
					Console.WriteLine("no button " + w[1] + " " + index + " on the screen");
					break;
				}
				Rect r = buttons[index - 1].rect;
				Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
				Frames(2);
				break;
			case "key" when w.Length == 3 && Enum.TryParse(w[1], out KeyCode held) && int.TryParse(w[2], out n):
				Engine.Hold(held, true);
				Frames(n);
				Engine.Hold(held, false);
				break;
			case "keyup" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode released):
				Engine.Hold(released, true);
				Engine.Hold(released, false);
				Frames(1);
				break;
			case "send" when w.Length == 3 || w.Length == 4:
				GameObject target = GameObject.Find(w[1]);
				if (target == null) Console.WriteLine("no active object " + w[1]);
				else if (target.GetComponent<purchase_succeeded>() != null) Console.WriteLine("purchases go through the store, and its billing answers unpaid");
				else if (w.Length == 3) target.SendMessage(w[2]);
				else target.SendMessage(w[2], Argument(w[3]));
				break;
			case "screen":
				foreach (Draw d in Engine.Draws)
					Console.WriteLine(d.kind + " " + (d.kind == "label" ? "\"" + d.text + "\"" : d.kind == "texture" ? d.text : d.style) + " " + d.rect);
				foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
					Console.WriteLine("label \"" + t.text + "\" " + t.name);
				break;
			case "objects" when w.Length <= 2:
				foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => w.Length == 1 || g.tag == w[1])) {
					Button b = g.GetComponent<Button>();
					Console.WriteLine(g.name + " [" + g.tag + "] " + g.transform.position + (b != null && !b.interactable ? " (not interactable)" : ""));
				}
				break;
			case "prefs":
				foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + p.Value);
				break;
			default:
				Console.WriteLine(Usage);
				break;
		}
	}

	/// <summary>What a uGUI button's OnClick would pass: a number, true or false, or the text.</summary>
	static object Argument (string text) {
		int i;
		float f;
		bool b;
		if (int.TryParse(text, out i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (bool.TryParse(text, out b)) return b;
		return text;
	}
}
