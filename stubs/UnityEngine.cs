// Stand-in for the Unity engine (UnityEngine), not the engine itself: the members that the game's
// scripts call, and the host's side (Host) that builds a scene and runs frames. No physics,
// navigation, rendering or sound output: the host fires the triggers itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy (Object obj)
		{
			(obj as GameObject)?.Remove ();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Calls the named method, public or not, on each script of this object, as the engine does.
		/// </summary>
		public void SendMessage (string method, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) {
				script.Call (method, value);
			}
		}

		public static GameObject Find (string name)
		{
			return scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return scene.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		internal void Remove ()
		{
			transform.parent = null;
			RemoveTree ();
		}

		void RemoveTree ()
		{
			destroyed = true;
			scene.Remove (this);
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild (i).gameObject.RemoveTree ();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Host.Resume (new Host.Routine { owner = this, body = routine });
		}

		public void InvokeRepeating (string method, float delay, float rate)
		{
			Host.invokes.Add (new Host.Invocation { owner = this, method = method, due = Host.now + delay, rate = rate });
		}

		public void CancelInvoke (string method)
		{
			Host.invokes.RemoveAll (i => i.owner == this && i.method == method);
		}

		internal void Call (string method, params object[] args)
		{
			MethodInfo info = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null) {
				info.Invoke (this, BindingFlags.DoNotWrapExceptions, null, info.GetParameters ().Length == 0 ? null : args, null);
			}
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform> ();
		Transform parent_transform;
		public Vector3 position;
		public Quaternion rotation;

		public int childCount => children.Count;

		/// <summary>
		/// Setting it moves this transform to the end of the new parent's children; null detaches.
		/// </summary>
		public Transform parent {
			get => parent_transform;
			set {
				parent_transform?.children.Remove (this);
				parent_transform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (c => c.name == name);
		}

		public void Rotate (Vector3 euler_angles)
		{
			rotation.eulerAngles = rotation.eulerAngles + euler_angles;
		}

		public void Translate (Vector3 translation)
		{
			position = position + translation;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 operator * (Vector3 v, float d) => new Vector3 (v.x * d, v.y * d, v.z * d);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Animation : Behaviour
	{
		string playing;

		public bool isPlaying => playing != null;

		public void Play ()
		{
			playing = "";
		}

		public void Play (string animation)
		{
			playing = animation;
		}

		public void Stop ()
		{
			playing = null;
		}

		public bool IsPlaying (string animation)
		{
			return playing == animation;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool mute;
		public AudioClip lastOneShot { get; private set; }

		public void PlayOneShot (AudioClip clip)
		{
			lastOneShot = clip;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static string lastURL { get; private set; }

		public static void OpenURL (string url)
		{
			lastURL = url;
		}
	}

	/// <summary>
	/// Keeps its values in a file in the user's data folder, outside the repository, so they last
	/// from one start to the next.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly string path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "rescue-vehicle-playerprefs.txt");

		static Dictionary<string, float> Load ()
		{
			if (!File.Exists (path)) {
				return new Dictionary<string, float> ();
			}
			return File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => float.Parse (p [1], CultureInfo.InvariantCulture));
		}

		public static float GetFloat (string key, float default_value)
		{
			return Load ().TryGetValue (key, out float value) ? value : default_value;
		}

		public static void SetFloat (string key, float value)
		{
			Dictionary<string, float> values = Load ();
			values [key] = value;
			File.WriteAllLines (path, values.Select (p => p.Key + "=" + p.Value.ToString (CultureInfo.InvariantCulture)));
		}
	}

	/// <summary>
	/// The host's side of the stand-in: runs frames and empties the scene.
	/// </summary>
	public static class Host
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double due;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;
		}

		// Frame times add up in floats, so a wait falls due within this much of its time.
		const double slack = 0.0001;
		internal static double now;
		static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();

		static bool Alive (MonoBehaviour script)
		{
			return !script.gameObject.destroyed;
		}

		static bool Running (MonoBehaviour script)
		{
			return Alive (script) && script.enabled && script.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Runs the routine up to its next yield; a WaitForSeconds holds it that long, anything else
		/// a frame.
		/// </summary>
		internal static void Resume (Routine routine)
		{
			if (routine.body.MoveNext ()) {
				routine.due = now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
				routines.Add (routine);
			}
		}

		/// <summary>
		/// One frame of the given length: Start once on each script that has not started, Update on
		/// each, then the coroutines and invokes that fall due.
		/// </summary>
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds;
			now += seconds;
			List<MonoBehaviour> scripts = GameObject.scene.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour script in scripts.Where (s => !s.started)) {
				if (Running (script)) {
					script.started = true;
					script.Call ("Start");
				}
			}
			foreach (MonoBehaviour script in scripts.Where (s => s.started)) {
				if (Running (script)) {
					script.Call ("Update");
				}
			}
			routines.RemoveAll (r => !Alive (r.owner));
			foreach (Routine routine in routines.Where (r => r.due <= now + slack).ToList ()) {
				routines.Remove (routine);
				if (Alive (routine.owner)) {
					Resume (routine);
				}
			}
			foreach (Invocation invocation in invokes.ToList ()) {
				while (invokes.Contains (invocation) && Alive (invocation.owner) && invocation.due <= now + slack) {
					invocation.due += invocation.rate;
					invocation.owner.Call (invocation.method);
				}
			}
		}

		/// <summary>
		/// Empties the scene, with its coroutines and invokes, for the next start.
		/// </summary>
		public static void Clear ()
		{
			GameObject.scene.Clear ();
			routines.Clear ();
			invokes.Clear ();
		}
	}
}
