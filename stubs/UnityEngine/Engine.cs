// Stands in for the Unity engine: objects, components, coroutines and the frame the host runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return (object)o != null && !o.destroyed;
		}

		// Takes effect at the end of the frame by which t seconds of scaled time have passed.
		public static void Destroy (Object o, float t = 0) {
			if (o) Engine.destroys.Add ((o, Engine.time + t));
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object> ();
			var clone = Copy (original as GameObject ?? ((Component)original).gameObject, null, map);
			// References into the original's hierarchy now point at the clone's own parts.
			foreach (var c in map.Values.OfType<Component> ())
				for (var t = c.GetType (); t != typeof (Object); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out var part)) f.SetValue (c, part);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return map[original];
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			// The clone keeps the original's name; Unity adds "(Clone)" to the name of the object
			// it instantiates.
			var go = new GameObject (original.name) { tag = original.tag, activeSelf = original.activeSelf };
			go.transform.parent = parent;
			go.transform.local = original.transform.local;
			go.transform.angle = original.transform.angle;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (var c in original.components.Skip (1)) {
				var k = (Component)c.MemberwiseClone ();
				map[c] = k;
				go.components.Add (k);
			}
			foreach (var child in original.transform.children) Copy (child.gameObject, go.transform, map);
			return go;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// scripts, which this stub never does.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			// Unity calls Awake and OnEnable as a script is added to an active object; this stub
			// calls neither, and its only start-up message is Start, sent on the next frame.
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		// Calls the method, whatever its visibility, on each MonoBehaviour of the object.
		public void SendMessage (string method, object value = null) {
			// A method that no script has is skipped silently; by default Unity logs an error when
			// nothing receives the message.
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ()) b.Call (method, value);
		}

		public static GameObject Find (string name) {
			return Engine.Active ().FirstOrDefault (g => g.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.Active ().FirstOrDefault (g => g.tag == tag);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindWithTag (tag);
		}

		internal IEnumerable<GameObject> Tree () {
			return transform.children.SelectMany (c => c.gameObject.Tree ()).Prepend (this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (this, routine);
		}

		public void StartCoroutine (string method) {
			Call (method, null);
		}

		public static void print (object message) {
			Debug.Log (message);
		}

		// A handler that returns IEnumerator runs as a coroutine.
		internal void Call (string method, object value) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value }) is IEnumerator routine)
				StartCoroutine (routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	// 2D: the only rotation is about z, in degrees; there is no scale.
	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		internal Vector3 local;
		internal float angle;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		float worldAngle {
			get { return angle + (parent == null ? 0 : parent.worldAngle); }
		}

		public Vector3 position {
			get { return parent == null ? local : parent.position + parent.rotation * local; }
			set { local = parent == null ? value : Quaternion.Euler (new Vector3 (0, 0, -parent.worldAngle)) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler (eulerAngles); }
			set { eulerAngles = new Vector3 (0, 0, value.z); }
		}

		public Vector3 eulerAngles {
			get { return new Vector3 (0, 0, (worldAngle % 360 + 360) % 360); }
			set { angle = value.z - (parent == null ? 0 : parent.worldAngle); }
		}

		public Vector3 right {
			get { return TransformDirection (Vector3.right); }
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}

		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}
	}

	// The host's side: it gives Application the scenes, runs frames and resets between runs.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<(Object o, float at)> destroys = new List<(Object, float)> ();
		static List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)> ();
		internal static float time;
		static int frame;

		// Takes a prefab out of the scene, with its children: they don't run and aren't found.
		public static void Prefab (GameObject go) {
			foreach (var g in go.Tree ()) objects.Remove (g);
		}

		public static void Run (float seconds) {
			for (int i = Mathf.RoundToInt (seconds * 60); i > 0; i--) Frame ();
		}

		public static void Frame () {
			frame++;
			foreach (var b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				b.Call ("Start", null);
			}
			// Unity runs FixedUpdate on its own fixed timestep, zero or more times a frame; this
			// stub runs it exactly once per frame whenever the time scale is above zero.
			if (Time.timeScale > 0) {
				Each ("FixedUpdate");
				Physics2D.Step ();
			}
			Each ("Update");
			foreach (var r in routines.ToList ())
				if (r.frame < frame && r.at <= time) {
					routines.Remove (r);
					if (r.owner) Resume (r.owner, r.routine);
				}
			Each ("LateUpdate");
			foreach (var d in destroys.ToList ())
				if (d.at <= time) {
					destroys.Remove (d);
					Kill (d.o);
				}
			Input.EndFrame ();
			time += Time.deltaTime;
			Time.realtimeSinceStartup += 1 / 60f;
			if (Application.pending >= 0) {
				Clear ();
				Application.loadedLevel = Application.pending;
				Application.pending = -1;
				Application.build (Application.loadedLevel);
			}
		}

		public static void Reset () {
			Clear ();
			time = frame = 0;
			Time.timeScale = 1;
			Time.realtimeSinceStartup = 0;
			Input.Reset ();
			PlayerPrefs.DeleteAll ();
			Application.pending = -1;
			Application.loadedLevel = 0;
			Application.isQuitting = false;
			NewAdmob.Admob.Reset ();
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) routines.Add ((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
		}

		internal static List<GameObject> Active () {
			return objects.FindAll (g => g.activeInHierarchy);
		}

		internal static List<T> Components<T> () {
			return Active ().SelectMany (g => g.components.OfType<T> ()).ToList ();
		}

		static List<MonoBehaviour> Behaviours () {
			return Components<MonoBehaviour> ().FindAll (b => b.enabled);
		}

		static void Each (string method) {
			foreach (var b in Behaviours ())
				if (b.started) b.Call (method, null);
		}

		static void Kill (Object o) {
			if (o is Component c) {
				c.gameObject.components.Remove (c);
				c.destroyed = true;
			}
			if (o is GameObject go) {
				foreach (var g in go.Tree ().ToList ()) {
					objects.Remove (g);
					g.destroyed = true;
					g.components.ForEach (k => k.destroyed = true);
				}
				go.transform.parent = null;
			}
		}

		static void Clear () {
			objects.ToList ().ForEach (Kill);
			routines.Clear ();
			destroys.Clear ();
		}
	}
}
