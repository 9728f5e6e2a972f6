// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts
// call, with the hierarchy, messages, cloning and saved settings that they rely on. Nothing is
// drawn. The frame loop and the scene list are in Engine.cs.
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
		internal bool destroyed;
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		/// <summary>
		/// A destroyed object equals null, as in the engine.
		/// </summary>
		public static bool operator == (Object a, Object b)
		{
			return (object)a == (object)b || !a && !b;
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return base.Equals (o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Clones a GameObject with its children and components. References into the original's own
		/// tree point at the clones; references to anything else stay as they are.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var clones = new Dictionary<Object, Object> ();
			// Casts to GameObject, so passing a component throws here, while Unity clones the
			// component's object and returns the copied component.
			GameObject copy = _Clone ((GameObject)original, clones);
			copy.name = original.name + "(Clone)";
			// The rotation argument is ignored in this stub; Unity applies it to the copy.
			copy.transform.position = position;
			foreach (Object o in clones.Values) {
				for (Type t = o.GetType (); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue (o) as Object;
						if (value != null && clones.ContainsKey (value))
							f.SetValue (o, clones [value]);
					}
				}
			}
			return copy;
		}

		private static GameObject _Clone (GameObject original, Dictionary<Object, Object> clones)
		{
			var copy = new GameObject (original.name);
			copy.activeSelf = original.activeSelf;
			copy.transform.localPosition = original.transform.localPosition;
			clones [original] = copy;
			clones [original.transform] = copy.transform;
			foreach (Component c in original.components.Skip (1)) {
				var cc = (Component)c.MemberwiseClone ();
				copy.components.Add (cc);
				clones [c] = cc;
			}
			foreach (Transform child in original.transform.children)
				_Clone (child.gameObject, clones).transform.parent = copy.transform;
			return copy;
		}

		public static void Destroy (Object obj, float t = 0f)
		{
			Engine.destroys.Add (new KeyValuePair<float, Object> (Time.time + t, obj));
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			components.Add (new Transform { gameObject = this });
			Engine.roots.Add (transform);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// Only sets the flag; unlike Unity, no OnEnable or OnDisable message is sent to the
			// object's scripts.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			// Only creates and attaches the component; unlike Unity, which calls Awake on a new
			// component at once, no message is sent here, so the first call it gets is Start from
			// Engine.Frame.
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// The object's own components of that type, then those of its active descendants.
		/// </summary>
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			var found = new List<T> (components.OfType<T> ());
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf)
					found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}

		/// <summary>
		/// Calls the named method, public or private, on every MonoBehaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A message that no script takes passes silently here, unlike Unity, where the default
			// options require a receiver and log an error.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Call (b, methodName, value);
		}

		internal void MarkDestroyed ()
		{
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.MarkDestroyed ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		private Transform parentTransform;
		public Vector3 localPosition;

		public Transform parent {
			get { return parentTransform; }
			set {
				(parentTransform == null ? Engine.roots : parentTransform.children).Remove (this);
				// Keeps localPosition, so the world position moves with the new parent; Unity's
				// parent setter keeps the world position instead.
				parentTransform = value;
				(value == null ? Engine.roots : value.children).Add (this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartCoroutine (this, routine);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public void Play ()
		{
			// Only logs the clip name and volume; Unity would play the clip.
			Debug.Log ("Sound " + (clip ? clip.name : "none") + " at volume " + volume);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	public struct Vector2
	{
		public float x, y;
		public static readonly Vector2 zero = new Vector2 (0, 0);

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator / (Vector3 a, float d)
		{
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion ();
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.step; } }

		public static float time { get { return Engine.frame * Engine.step; } }
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		public static bool GetKeyUp (KeyCode key)
		{
			return Engine.keyUp == key;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }

		public static void LoadLevel (int index)
		{
			Engine.levelToLoad = index;
		}

		public static void LoadLevel (string name)
		{
			Engine.levelToLoad = Engine.scenes.FindIndex (s => s.Key == name);
		}

		public static void Quit ()
		{
			Engine.quit = true;
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random ();

		/// <summary>
		/// The maximum is excluded; an empty range gives the minimum.
		/// </summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// Settings kept in a file, one "key type value" line each, written on every change.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object> ();
		private static string path;

		public static void Open (string file)
		{
			path = file;
			values.Clear ();
			if (!File.Exists (file))
				return;
			foreach (string line in File.ReadAllLines (file)) {
				string[] parts = line.Split (new[] { '\t' }, 3);
				if (parts [1] == "i")
					values [parts [0]] = int.Parse (parts [2], CultureInfo.InvariantCulture);
				else if (parts [1] == "f")
					values [parts [0]] = float.Parse (parts [2], CultureInfo.InvariantCulture);
				else
					values [parts [0]] = parts [2];
			}
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out object v) && v is int ? (int)v : 0;
		}

		public static float GetFloat (string key)
		{
			return values.TryGetValue (key, out object v) && v is float ? (float)v : 0f;
		}

		public static string GetString (string key)
		{
			return values.TryGetValue (key, out object v) && v is string ? (string)v : "";
		}

		public static void SetInt (string key, int value)
		{
			_Set (key, value);
		}

		public static void SetFloat (string key, float value)
		{
			_Set (key, value);
		}

		public static void SetString (string key, string value)
		{
			_Set (key, value);
		}

		public static void DeleteKey (string key)
		{
			values.Remove (key);
			_Save ();
		}

		private static void _Set (string key, object value)
		{
			values [key] = value;
			_Save ();
		}

		private static void _Save ()
		{
			if (path == null)
				return;
			File.WriteAllLines (path, values.Select (p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
		}
	}
}
