// Stand-in for the Unity engine (not on this machine): camera, rendering settings, animation and
// audio. Nothing is drawn and no sound plays; each component holds the state that scripts set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	/// <summary>A simple perspective camera (60 degrees high) over the 1280x800 screen.</summary>
	public class Camera : Behaviour {
		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public static Camera current { get { return main; } }

		static float Focal { get { return Screen.height / 2f / (float)Math.Tan(60.0 * Math.PI / 360.0); } }

		/// <summary>Pixels from the bottom-left corner; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + p.x * Focal / p.z, Screen.height / 2f + p.y * Focal / p.z, p.z);
		}

		public Ray ScreenPointToRay (Vector3 position) {
			Vector3 d = new Vector3((position.x - Screen.width / 2f) / Focal, (position.y - Screen.height / 2f) / Focal, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Behaviour {
		public Material material = new Material();
	}

	public static class RenderSettings {
		public static Material skybox { get; set; }
		public static Color fogColor { get; set; }
		public static Color ambientLight { get; set; }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}

	public class Animation : Behaviour {
		public bool isPlaying { get; private set; }
		public bool Play () { isPlaying = true; return true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = clip != null; }
		public void Stop () { isPlaying = false; }
		/// <summary>A one-shot overlays the clip without changing what the source plays.</summary>
		public void PlayOneShot (AudioClip clip) { }
	}

	public static class AudioListener {
		public static bool pause { get; set; }
	}
}
