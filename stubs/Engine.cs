// Stand-in for the Unity engine's own loop, which the host program drives (not a Unity API): the
// scene list in build order, and frames at a fixed step that load a requested scene, then run
// Start, Update, coroutines and destroys in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		public static float step = 0.05f;
		public static int frame;
		public static bool quit;
		public static KeyCode keyUp;
		public static int loadedLevel = -1;
		public static int levelToLoad = -1;
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		public static List<Transform> roots = new List<Transform> ();
		internal static List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>> ();
		private static List<Routine> routines = new List<Routine> ();
		private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();

		/// <summary>
		/// Forgets every scene and object and sets the clock to zero.
		/// </summary>
		public static void Reset ()
		{
			frame = 0;
			quit = false;
			keyUp = KeyCode.None;
			loadedLevel = levelToLoad = -1;
			scenes.Clear ();
			_Unload ();
		}

		/// <summary>
		/// Registers the next scene in build order, with what builds its objects.
		/// </summary>
		public static void AddScene (string name, Action build)
		{
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		/// <summary>
		/// Keeps a built object out of the scene, as a prefab that only Instantiate copies.
		/// </summary>
		public static GameObject Prefab (GameObject go)
		{
			roots.Remove (go.transform);
			return go;
		}

		public static void Frame ()
		{
			frame++;
			if (levelToLoad >= 0) {
				_Unload ();
				loadedLevel = levelToLoad;
				levelToLoad = -1;
				scenes [loadedLevel].Value ();
			}
			foreach (MonoBehaviour b in _Active ().Where (b => !started.Contains (b)).ToList ())
				if (_IsActive (b) && started.Add (b))
					Call (b, "Start", null);
			foreach (MonoBehaviour b in _Active ().Where (started.Contains).ToList ())
				if (_IsActive (b))
					Call (b, "Update", null);
			foreach (Routine r in routines.ToList ())
				if (r.resumeAt <= Time.time + 0.001f)
					_Resume (r);
			foreach (var d in destroys.Where (d => d.Key <= Time.time + 0.001f).ToList ()) {
				destroys.Remove (d);
				if (d.Value is GameObject go) {
					go.transform.parent = null;
					roots.Remove (go.transform);
					go.MarkDestroyed ();
				} else
					d.Value.destroyed = true;
			}
			keyUp = KeyCode.None;
		}

		public static void Wait (float seconds)
		{
			for (int i = (int)Math.Round (seconds / step); i > 0 && !quit; i--)
				Frame ();
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { owner = owner, body = body };
			routines.Add (routine);
			_Resume (routine);
		}

		/// <summary>
		/// Calls a message method on a behaviour; an exception is logged, as the engine does, and the
		/// game goes on.
		/// </summary>
		internal static void Call (MonoBehaviour b, string methodName, object value)
		{
			MethodInfo m = b.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log ("Exception: " + e.InnerException);
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield, or drops it when it ends or its object is gone or
		/// inactive.
		/// </summary>
		private static void _Resume (Routine routine)
		{
			bool running = false;
			if (routine.owner && routine.owner.gameObject.activeInHierarchy) {
				try {
					running = routine.body.MoveNext ();
				} catch (Exception e) {
					Debug.Log ("Exception: " + e);
				}
			}
			if (!running) {
				routines.Remove (routine);
				return;
			}
			var wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait != null ? wait.seconds : step);
		}

		private static bool _IsActive (MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		private static IEnumerable<MonoBehaviour> _Active ()
		{
			return roots.ToList ().SelectMany (t => t.GetComponentsInChildren<MonoBehaviour> ()).Where (_IsActive);
		}

		private static void _Unload ()
		{
			foreach (Transform t in roots)
				t.gameObject.MarkDestroyed ();
			roots.Clear ();
			destroys.Clear ();
			routines.Clear ();
			started.Clear ();
		}
	}
}
