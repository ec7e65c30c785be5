// Stand-in for the Unity engine (not on this machine): immediate-mode GUI and input. Nothing is
// rendered: each frame's draws are kept for the host to print, and a click fed by the host presses
// the first button drawn under it.
using System.Collections.Generic;

namespace UnityEngine {

	public static class GUI {
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		static List<Draw> draws = new List<Draw>();
		internal static List<Draw> last_draws = new List<Draw>();
		static bool click_used;

		internal static void BeginFrame () {
			last_draws = draws = new List<Draw>();
			click_used = false;
		}

		static Rect Record (string kind, Rect position, string text, string style) {
			Vector3 a = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
			Rect r = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			draws.Add(new Draw { kind = kind, rect = r, text = text, style = style });
			return r;
		}

		/// <summary>True for the first button in draw order that holds this frame's click.</summary>
		public static bool Button (Rect position, string text, GUIStyle style) {
			Rect r = Record("button", position, text, style.name);
			if (Input.click == null || click_used || !r.Contains(Input.click.Value)) return false;
			click_used = true;
			return true;
		}

		public static void Label (Rect position, string text) { Record("label", position, text, null); }
		public static void Label (Rect position, string text, GUIStyle style) { Record("label", position, text, style.name); }
		public static void DrawTexture (Rect position, Texture2D image) { Record("texture", position, image ? image.name : "(none)", null); }
	}

	public class GUIStyleState { }

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public int fontSize;
	}

	public class GUISkin : Object {
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public class Texture2D : Object {
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class GUITexture : Behaviour {
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	/// <summary>
	/// Only three of Unity's key codes, each with Unity's number.
	/// </summary>
	public enum KeyCode { Escape = 27, RightArrow = 275, LeftArrow = 276 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
	}

	/// <summary>Fed by the host: keys held, keys let go, and a click (mouse button up).</summary>
	public static class Input {
		internal static Vector3? click;
		static Vector3? next_click;
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> released = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> released_next = new HashSet<KeyCode>();

		internal static void Queue (Vector3 point) { next_click = point; }

		internal static void BeginFrame () {
			click = next_click;
			next_click = null;
			released = released_next;
			released_next = new HashSet<KeyCode>();
		}

		internal static void EndFrame () { click = null; }

		internal static void Clear () {
			click = next_click = null;
			held.Clear();
			released.Clear();
			released_next.Clear();
		}

		public static bool GetKey (KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return released.Contains(key); }
		/// <summary>
		/// Only the left button (0) ever reports a release here; Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonUp (int button) { return button == 0 && click != null; }
		/// <summary>
		/// Always empty, so touchCount is always 0; Unity reports the touches now on the screen.
		/// </summary>
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return touches.Length; } }
	}
}
