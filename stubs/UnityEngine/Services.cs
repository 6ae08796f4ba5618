// Stands in for the Unity engine: time, input, saved prefs, scene loading, camera, debug output, sprites, sound, animation and UI.
// There is no screen, sound device or animation player: each part remembers what it was last asked to show or play.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		// Every frame is 1/60 s of real time.
		public static float deltaTime { get { return timeScale / 60; } }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum KeyCode { A, C, D, R, S, W, Escape }

	// The host presses and releases keys and buttons ("Fire1") between frames.
	public static class Input {
		static HashSet<string> held = new HashSet<string> (), down = new HashSet<string> (), up = new HashSet<string> ();
		public static Vector3 mousePosition, acceleration;

		public static bool GetKey (KeyCode key) { return held.Contains (key.ToString ()); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key.ToString ()); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains (key.ToString ()); }
		public static bool GetButtonDown (string button) { return down.Contains (button); }

		public static void Press (object key) {
			held.Add (key.ToString ());
			down.Add (key.ToString ());
		}

		public static void Release (object key) {
			held.Remove (key.ToString ());
			up.Add (key.ToString ());
		}

		internal static void EndFrame () {
			down.Clear ();
			up.Clear ();
		}

		internal static void Reset () {
			held.Clear ();
			EndFrame ();
			mousePosition = acceleration = new Vector3 ();
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static void SetInt (string key, int value) { values[key] = value; }
		public static int GetInt (string key) { return values.GetValueOrDefault (key); }
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Application {
		// Set by the host: the scene names by build index, and how to build a scene.
		public static string[] scenes;
		public static Action<int> build;
		public static int loadedLevel { get; internal set; }
		public static bool isQuitting { get; internal set; }
		internal static int pending = -1;

		// The load takes effect at the end of the frame.
		public static void LoadLevel (int index) { pending = index; }
		public static void LoadLevel (string name) { pending = Array.IndexOf (scenes, name); }
		public static void Quit () { isQuitting = true; }
	}

	// Orthographic, on a stand-in screen of 800 x 480 pixels.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get { return Engine.Components<Camera> ().Find (c => c.enabled && c.tag == "MainCamera"); }
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			float pixels = 240 / orthographicSize;
			Vector3 d = p - transform.position;
			return new Vector3 (d.x * pixels + 400, d.y * pixels + 240, d.z);
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public class Sprite : Object { }

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public float pitch = 1;
		public AudioClip played;

		public void PlayOneShot (AudioClip clip) { played = clip; }
	}

	public class Animation : Behaviour {
		public string played;

		public void Play (string animation = "default") { played = animation; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
