// Stand-in for the Unity engine (not on this machine): the player loop that runs the game's
// scripts (life cycle, messages, Invoke, coroutines, delayed Destroy, scene loading), the static
// services they call (Time, Application, Screen, Debug, PlayerPrefs), and the small host-facing
// part that lets a host program register scenes, step frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>One thing drawn by IMGUI in the last frame, in screen coordinates.</summary>
	public struct Draw {
		public string kind, style, text;
		public Rect rect;
	}

	/// <summary>The host-facing part (not Unity's API), and the player loop behind the scripts.</summary>
	public static class Engine {
		const float FrameTime = 1f / 30f;

		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static bool building;
		static int pending_load = -1;
		static AsyncOperation pending_operation;
		internal static int frame, loaded_level;
		internal static double time;

		/// <summary>Application.Quit was called: the host should stop.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>What scripts threw; Unity logs these and goes on with the frame.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>The draws of the last frame's OnGUI calls.</summary>
		public static IReadOnlyList<Draw> Draws { get { return GUI.last_draws; } }

		/// <summary>Forgets all scenes and objects and starts the clock again, as a new process would.</summary>
		public static void Reset () {
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			scenes.Clear(); destroys.Clear(); Errors.Clear(); Physics.contacts.Clear();
			frame = 0; time = 0; loaded_level = 0; pending_load = -1;
			Time.timeScale = 1f; Time.deltaTime = 0f;
			QuitRequested = false;
			AudioListener.pause = false;
			Input.Clear();
		}

		/// <summary>Registers a scene under the next build index; build makes its objects.</summary>
		public static void AddScene (string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Loads a scene now, as the player does with the first scene.</summary>
		public static void LoadScene (int index) {
			pending_load = index;
			LoadPending();
		}

		/// <summary>An object that is not in the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab (string name) {
			GameObject g = new GameObject(name);
			g.is_prefab = true;
			return g;
		}

		/// <summary>A click (mouse button up) at a screen point, top-left origin, in the next frame.</summary>
		public static void Click (float x, float y) { Input.Queue(new Vector3(x, y, 0)); }

		/// <summary>Holds a key down, or lets it go (GetKeyUp is true in the next frame).</summary>
		public static void Hold (KeyCode key, bool down) {
			if (down) Input.held.Add(key);
			else if (Input.held.Remove(key)) Input.released_next.Add(key);
		}

		/// <summary>Runs one frame of 1/30 s scaled by Time.timeScale.</summary>
		public static void Step () {
			frame++;
			double dt = FrameTime * Time.timeScale;
			time += dt;
			Time.deltaTime = (float)dt;
			Input.BeginFrame();

			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.enabled && IsLive(mb.gameObject)) { mb.started = true; Call(mb, "Start"); }
			if (dt > 0) Physics.Step((float)dt);
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabled && IsLive(mb.gameObject)) Call(mb, "Update");
			foreach (MonoBehaviour mb in Behaviours()) RunDue(mb);
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours()) {
				if (!mb.started || !mb.enabled || !IsLive(mb.gameObject)) continue;
				GUI.matrix = Matrix4x4.identity;
				Call(mb, "OnGUI");
			}
			foreach (KeyValuePair<Object, double> d in destroys.Where(d => d.Value <= time).ToList()) {
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			LoadPending();
			Input.EndFrame();
		}

		internal static bool IsLive (GameObject g) {
			return !g.destroyed && g.activeInHierarchy && !g.transform.root.gameObject.is_prefab;
		}

		/// <summary>Active objects of the loaded scene, in creation order.</summary>
		internal static List<GameObject> Live () { return objects.Where(IsLive).ToList(); }

		static List<MonoBehaviour> Behaviours () { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		internal static void Register (GameObject g) { objects.Add(g); }

		internal static void Added (Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !building && IsLive(c.gameObject)) Wake(mb);
		}

		static void Wake (MonoBehaviour mb) {
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled) Call(mb, "OnEnable");
		}

		static void WakeAll (List<GameObject> created) {
			foreach (GameObject g in created)
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
		}

		static IEnumerable<GameObject> Tree (GameObject g) {
			return new[] { g }.Concat(g.transform.Children.SelectMany(t => Tree(t.gameObject)));
		}

		/// <summary>Activation wakes what has never run and enables the rest; deactivation stops coroutines.</summary>
		internal static void ActiveChanged (GameObject g) {
			if (building || g.transform.root.gameObject.is_prefab) return;
			foreach (GameObject o in Tree(g).ToList())
				foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList()) {
					if (!IsLive(o)) mb.routines.Clear();
					else if (!mb.awoken) Wake(mb);
					else if (g.active && mb.enabled) Call(mb, "OnEnable");
				}
		}

		internal static void Enabled (Behaviour b) {
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.awoken && IsLive(b.gameObject)) Call(mb, "OnEnable");
		}

		static MethodInfo[] Methods (Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		static void Call (MonoBehaviour mb, string name) {
			MethodInfo m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m != null) Invoke(mb, m, new object[0]);
		}

		static object Invoke (MonoBehaviour mb, MethodInfo m, object[] args) {
			try {
				return m.Invoke(mb, args);
			} catch (TargetInvocationException e) {
				Errors.Add(e.InnerException);
				Console.Error.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + mb.GetType().Name + "." + m.Name + ")");
				return null;
			}
		}

		/// <summary>SendMessage: calls the method on every behaviour of an active object, with the value
		/// when the method takes one.</summary>
		internal static void Send (GameObject g, string name, bool has_value, object value, bool require_receiver) {
			if (!g.activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) {
				MethodInfo[] found = Methods(mb.GetType(), name);
				MethodInfo m = found.OrderBy(x => x.GetParameters().Length == (has_value ? 1 : 0) ? 0 : 1).FirstOrDefault();
				if (m == null) continue;
				received = true;
				ParameterInfo[] p = m.GetParameters();
				Invoke(mb, m, p.Length == 0 ? new object[0] : new[] { Convert(value, p[0].ParameterType) });
			}
			if (!received && require_receiver) Debug.Log("SendMessage " + name + " has no receiver!");
		}

		static object Convert (object value, Type type) {
			if (value != null && type.IsInstanceOfType(value)) return value;
			if (value is IConvertible) return System.Convert.ChangeType(value, type);
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}

		internal static void Resume (MonoBehaviour mb, Coroutine c) {
			c.frame = frame;
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Errors.Add(e);
				Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + " coroutine)");
				more = false;
			}
			if (!more) { mb.routines.Remove(c); return; }
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			c.wait_until = (float)time + (w != null ? w.seconds : 0f);
			c.operation = c.routine.Current as AsyncOperation;
		}

		static void RunDue (MonoBehaviour mb) {
			if (!IsLive(mb.gameObject)) return;
			foreach (KeyValuePair<string, float> i in mb.invokes.Where(i => i.Value <= time).ToList()) {
				mb.invokes.Remove(i);
				Call(mb, i.Key);
			}
			foreach (Coroutine c in mb.routines.ToList())
				if (c.frame < frame && c.wait_until <= time && (c.operation == null || c.operation.isDone) && mb.routines.Contains(c))
					Resume(mb, c);
		}

		internal static void ScheduleDestroy (Object obj, float t) {
			if (!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<Object, double>(obj, time + t));
		}

		static void DestroyNow (Object obj) {
			if (obj.destroyed) return;
			GameObject g = obj as GameObject;
			if (g == null) {
				Component c = (Component)obj;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			foreach (Transform child in g.transform.Children.ToList()) DestroyNow(child.gameObject);
			if (g.transform.parent != null && !g.transform.parent.gameObject.destroyed) g.transform.parent = null;
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			objects.Remove(g);
		}

		/// <summary>Instantiate: copies the object with its children and each component's fields;
		/// references into the copied tree point at the copies, as in Unity.</summary>
		internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was_building = building;
			building = true;
			GameObject copy = CloneTree(original, map);
			building = was_building;
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component)) {
				foreach (FieldInfo f in AllFields(pair.Key.GetType())) {
					object v = f.GetValue(pair.Key);
					Object o = v as Object;
					f.SetValue(pair.Value, !ReferenceEquals(o, null) && map.ContainsKey(o) ? map[o] : v);
				}
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!building) WakeAll(Tree(copy).Where(IsLive).ToList());
			return copy;
		}

		static GameObject CloneTree (GameObject original, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in original.transform.Children) {
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parent = copy.transform;
			}
			return copy;
		}

		static readonly string[] not_copied = { "<gameObject>k__BackingField", "parent_transform", "awoken", "started" };

		static IEnumerable<FieldInfo> AllFields (Type type) {
			for (Type t = type; t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !not_copied.Contains(f.Name)) yield return f;
		}

		internal static AsyncOperation RequestLoad (int index) {
			if (index < 0 || index >= scenes.Count) {
				Debug.Log("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
				return new AsyncOperation { isDone = true };
			}
			pending_load = index;
			pending_operation = new AsyncOperation();
			return pending_operation;
		}

		internal static AsyncOperation RequestLoad (string name) {
			return RequestLoad(scenes.FindIndex(s => s.Key == name));
		}

		/// <summary>Replaces the scene: builds the next one, then Awake and OnEnable in creation order,
		/// then OnLevelWasLoaded.</summary>
		static void LoadPending () {
			if (pending_load < 0) return;
			int index = pending_load;
			pending_load = -1;
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			destroys.Clear();
			Physics.contacts.Clear();
			GUI.BeginFrame();
			loaded_level = index;
			building = true;
			scenes[index].Value();
			building = false;
			WakeAll(Live());
			foreach (GameObject g in Live()) Send(g, "OnLevelWasLoaded", true, index, false);
			if (pending_operation != null) pending_operation.isDone = true;
			pending_operation = null;
			Debug.Log("Loaded scene " + index + " \"" + scenes[index].Key + "\"");
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation {
		public bool isDone { get; internal set; }
	}

	public static class Time {
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.loaded_level; } }
		public static void LoadLevel (int index) { Engine.RequestLoad(index); }
		public static void LoadLevel (string name) { Engine.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync (string name) { return Engine.RequestLoad(name); }
		public static void Quit () { Engine.QuitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL (string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in the file that PLAYERPREFS names (else playerprefs.txt in the working folder),
	/// written on each change so that it outlives the process.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values;

		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(Path))
					foreach (string[] p in File.ReadAllLines(Path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
						values[p[0]] = p[1] == "int" ? (object)int.Parse(p[2]) : p[2];
				return values;
			}
		}

		static void Save () {
			File.WriteAllLines(Path, Values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + v.Value));
		}

		/// <summary>Reads the file again, as a new process would.</summary>
		internal static void Reload () { values = null; }

		public static int GetInt (string key) { return GetInt(key, 0); }
		public static int GetInt (string key, int defaultValue) {
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static string GetString (string key) {
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : "";
		}
		public static bool HasKey (string key) { return Values.ContainsKey(key); }
		public static void SetInt (string key, int value) { Values[key] = value; Save(); }
		public static void SetString (string key, string value) { Values[key] = value; Save(); }
		public static void DeleteAll () { Values.Clear(); Save(); }

		/// <summary>All keys and values, for the host to print.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return Values.OrderBy(v => v.Key, StringComparer.Ordinal); } }
	}
}
