// Stand-in for the Unity engine (not on this machine): objects, components and the transform
// hierarchy, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		static int next_id;
		internal readonly int id = ++next_id;
		internal bool destroyed;
		string object_name = "";

		public virtual string name { get { return object_name; } set { object_name = value; } }

		static bool IsNull (Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator == (Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull(o); }
		public override bool Equals (object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode () { return id; }
		/// <summary>
		/// Gives the bare name, where Unity appends the type in brackets after it.
		/// </summary>
		public override string ToString () { return name; }

		public static void Destroy (Object obj) { Destroy(obj, 0f); }
		public static void Destroy (Object obj, float t) { Engine.ScheduleDestroy(obj, t); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here; any other original throws
			// InvalidCastException, where Unity also clones a component together with its object.
			return Engine.Clone((GameObject)original, position, rotation);
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, is_prefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (active == value) return;
			active = value;
			Engine.ActiveChanged(this);
		}

		public bool CompareTag (string t) { return tag == t; }

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds what the type's RequireComponent attributes ask for first, then wakes it as Unity does.</summary>
		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(c => r.type.IsInstanceOfType(c))) AddComponent(r.type);
			Component added = Attach((Component)Activator.CreateInstance(type));
			Engine.Added(added);
			return added;
		}

		internal Component Attach (Component c) {
			c.gameObject = this;
			components.Add(c);
			Serialization.FillDefaults(c);
			return c;
		}

		public void SendMessage (string methodName) { Engine.Send(this, methodName, false, null, true); }
		public void SendMessage (string methodName, object value) { Engine.Send(this, methodName, true, value, true); }

		/// <summary>
		/// Matches the whole name only; Unity also takes a path of names separated by '/'.
		/// </summary>
		public static GameObject Find (string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// Any tag string is searched for here; Unity throws for a tag that is not defined in the
		/// project.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public bool CompareTag (string t) { return gameObject.CompareTag(t); }
		public void SendMessage (string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage (string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		bool is_enabled = true;

		public bool enabled {
			get { return is_enabled; }
			set {
				if (is_enabled == value) return;
				is_enabled = value;
				if (value) Engine.Enabled(this);
			}
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal float wait_until;
		internal AsyncOperation operation;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		/// <summary>Calls the method after this many seconds of scaled time.</summary>
		public void Invoke (string methodName, float time) {
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}

		public void CancelInvoke (string methodName) { invokes.RemoveAll(i => i.Key == methodName); }

		/// <summary>Runs the routine up to its first yield now, and on from there in later frames.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine };
			routines.Add(c);
			Engine.Resume(this, c);
			return c;
		}

		public void StopCoroutine (Coroutine routine) { routines.Remove(routine); }

		public static void print (object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parent_transform;
		readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation, as Unity does.</summary>
		public Transform parent {
			get { return parent_transform; }
			// Only position and rotation are kept; localScale stays as it was, where Unity also
			// adjusts it to keep the world scale.
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parent_transform != null) parent_transform.children.Remove(this);
				parent_transform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parent_transform == null ? this : parent_transform.root; } }
		public Transform GetChild (int index) { return children[index]; }
		internal IEnumerable<Transform> Children { get { return children; } }

		internal Vector3 TransformPoint (Vector3 p) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent_transform == null ? local : parent_transform.TransformPoint(local);
		}

		internal Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 local = parent_transform == null ? p : parent_transform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (local - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		internal Vector3 lossyScale {
			get { return parent_transform == null ? localScale : Vector3.Scale(parent_transform.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent_transform == null ? localPosition : parent_transform.TransformPoint(localPosition); }
			set { localPosition = parent_transform == null ? value : parent_transform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parent_transform == null ? localRotation : parent_transform.rotation * localRotation; }
			set { localRotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		/// <summary>Moves in the object's own space.</summary>
		public void Translate (Vector3 translation) { position += rotation * translation; }

		/// <summary>Turns in the object's own space, by Euler degrees.</summary>
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate (float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public void LookAt (Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
	}

	/// <summary>What Unity's serialization gives a new component: a GUIStyle named after each null
	/// public GUIStyle field, and an empty array in each null public array field.</summary>
	static class Serialization {
		internal static void FillDefaults (Component c) {
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class Header : Attribute { public Header (string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class Space : Attribute { public Space (float height) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute {
		internal readonly Type type;
		public RequireComponent (Type type) { this.type = type; }
	}
}
