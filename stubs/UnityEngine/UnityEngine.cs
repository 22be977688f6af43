// Stand-in for the Unity engine, so the level's scripts build and run outside the editor.
// It holds what the scripts call and the host's side (Host, Animator.playing and
// PlayerPrefs.GetString, for the host to read). Nothing here draws, plays sound or simulates physics:
// the host (the example or a test) builds the objects, sends the engine's messages with
// SendMessage and moves the clock with Host.Advance.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public string name;

		static bool Exists (Object o){
			if (o is Component c)
				return !c.destroyed && Exists(c.gameObject);
			return o is not null && !o.destroyed;
		}
		public static implicit operator bool (Object o){ return Exists(o); }
		// As in the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b){
			if (a is null || b is null)
				return Exists(a ?? b) == false;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b){ return !(a == b); }
		public override bool Equals (object o){ return base.Equals(o); }
		public override int GetHashCode (){ return base.GetHashCode(); }

		public static void Destroy (Object o){
			if (o is GameObject go) {
				go.destroyed = true;
				go.activeSelf = false;
				Host.objects.Remove(go);
			} else if (o is not null)
				o.destroyed = true;
		}
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation){
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}
		public void SetActive (bool value){
			if (!destroyed)
				activeSelf = value;
		}
		public T GetComponent<T> () where T : class {
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					return t;
			return null;
		}
		public T AddComponent<T> () where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		/// <summary>
		/// Calls the named method, public or not, on each component that has it; with one
		/// parameter it gets the value.
		/// </summary>
		public void SendMessage (string methodName, object value = null){
			if (!activeSelf)
				return;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = Host.Method(c, methodName);
				if (m != null && !c.destroyed)
					m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
		}
		public static GameObject FindGameObjectWithTag (string tag){
			return Host.objects.Find(o => o.tag == tag && o.activeSelf);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time){
			MethodInfo m = Host.Method(this, methodName);
			Host.Schedule(Host.time + time, 0, this, null, () => m.Invoke(this, null));
		}
		public void StartCoroutine (IEnumerator routine){
			Host.Step(this, routine);
		}
		public void StopCoroutine (IEnumerator routine){
			Host.pending.RemoveAll(p => p.routine == routine);
		}
		public static void print (object message){
			Console.WriteLine(message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		// No parents here, so the local position is the position.
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public class Collider : Component {
		public bool enabled = true;
	}
	public class BoxCollider : Collider {
	}
	public class Collision {
		public GameObject gameObject;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
	public struct Quaternion {
	}
	public struct Color {
		public float a;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds){ this.seconds = seconds; }
	}
	public class HideInInspector : Attribute {
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max){ return random.Next(min, max); }
	}

	public static class Physics {
		public static Collider[] OverlapSphere (Vector3 center, float radius){
			List<Collider> hits = new List<Collider>();
			foreach (GameObject o in Host.objects) {
				Vector3 p = o.transform.position;
				float dx = p.x - center.x, dy = p.y - center.y, dz = p.z - center.z;
				if (o.activeSelf && dx * dx + dy * dy + dz * dz <= radius * radius)
					foreach (Component c in o.components)
						if (c is Collider col && col.enabled && !col.destroyed)
							hits.Add(col);
			}
			return hits.ToArray();
		}
	}

	/// <summary>
	/// Kept in memory for the process, so it outlives a new scene as saved preferences do.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt (string key, int value){ values[key] = value; }
		public static int GetInt (string key, int defaultValue){
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}
		public static void SetString (string key, string value){ values[key] = value; }
		public static string GetString (string key, string defaultValue){
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}
		public static void Save (){
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		// The stand-in's own: the state last played, for the host to read.
		public string playing { get; private set; }
		public void Play (string stateName){ playing = stateName; }
		public void SetBool (string name, bool value){ bools[name] = value; }
		public bool GetBool (string name){ return bools.TryGetValue(name, out bool v) && v; }
	}
	public class Animation : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play (){ isPlaying = true; }
	}
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play (){ isPlaying = true; }
	}

	public static class Time {
		public static float time { get { return Host.time; } }
	}

	/// <summary>
	/// The stand-in's own: the host's side of the engine. Advance moves the clock and runs what
	/// falls due; NewScene forgets the live objects and pending calls but keeps PlayerPrefs.
	/// </summary>
	public static class Host {
		internal class Pending {
			public float due;
			public int round;
			public long order;
			public MonoBehaviour owner;
			public IEnumerator routine;
			public Action run;
		}
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Pending> pending = new List<Pending>();
		internal static float time;
		static int round;
		static long order;

		internal static MethodInfo Method (object target, string name){
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
		internal static void Schedule (float due, int round, MonoBehaviour owner, IEnumerator routine, Action run){
			pending.Add(new Pending { due = due, round = round, order = order++, owner = owner, routine = routine, run = run });
		}
		/// <summary>
		/// Runs the coroutine to its next yield; a WaitForSeconds resumes it once the clock has
		/// moved that far, any other yield at the next Advance.
		/// </summary>
		internal static void Step (MonoBehaviour owner, IEnumerator routine){
			if (!routine.MoveNext())
				return;
			if (routine.Current is WaitForSeconds wait)
				Schedule(time + wait.seconds, 0, owner, routine, () => Step(owner, routine));
			else
				Schedule(time, round + 1, owner, routine, () => Step(owner, routine));
		}
		public static void Advance (float seconds){
			float end = time + seconds;
			round++;
			while (true) {
				Pending next = null;
				foreach (Pending p in pending)
					if (p.due <= end && p.round <= round && (next == null || p.due < next.due || p.due == next.due && p.order < next.order))
						next = p;
				if (next == null)
					break;
				pending.Remove(next);
				time = Math.Max(time, next.due);
				if (next.owner)
					next.run();
			}
			time = end;
		}
		public static void NewScene (){
			objects.Clear();
			pending.Clear();
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public float fillAmount = 1f;
		public Color color;
	}
	public class Text : Behaviour {
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement {
	// Only so that the scripts' using directive compiles.
	public static class SceneManager {
	}
}
