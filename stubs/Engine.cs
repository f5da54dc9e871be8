// Stand-in for the Unity engine's player loop (host side): scenes are built by builders that the
// host registers per scene name, and one call to Frame runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroys = new List<Object>();
		internal static string load;
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frame;

		/// <summary>Keeps an object out of the scene, as a prefab is.</summary>
		public static void KeepOut (GameObject prefab) { objects.Remove(prefab); }

		public static IEnumerable<T> Live<T> () {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>())
				.Where(c => !(c is Behaviour b) || b.enabled).ToList();
		}

		/// <summary>Runs the method, public or not, if the script has it; an exception is printed and the frame goes on.</summary>
		internal static void Call (object script, string method, params object[] args) {
			try {
				script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine) { Resume((owner, routine, 0, 0)); }

		static void Resume ((MonoBehaviour owner, IEnumerator routine, float at, int frame) r) {
			try {
				if (!r.routine.MoveNext()) return;
			} catch (Exception e) {
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
				return;
			}
			routines.Add((r.owner, r.routine, Time.time + ((r.routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
		}

		/// <summary>Runs one frame; true when it ended by loading a scene.</summary>
		public static bool Frame () {
			frame++;
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			var behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
			foreach (var b in behaviours.Where(b => !b.awoken)) {
				b.awoken = true;
				Call(b, "Awake");
			}
			// A script destroyed before its first frame (by its own Awake) never starts.
			foreach (var b in behaviours.Where(b => b.enabled && !b.started && !destroys.Contains(b.gameObject))) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy)) Call(b, "Update");

			// In the order they last waited; a coroutine ends with its object.
			foreach (var r in routines.ToList().Where(r => !r.owner || r.frame < frame && r.at <= Time.time)) {
				routines.Remove(r);
				if (r.owner) Resume(r);
			}

			var colliders = Live<Collider>();
			foreach (var t in colliders.Where(c => c.isTrigger))
				foreach (var o in colliders.Where(c => c.gameObject != t.gameObject)) {
					if (Vector3.Distance(t.transform.position, o.transform.position) >= t.radius + o.radius) touching.Remove((t, o));
					else if (touching.Add((t, o))) foreach (var s in t.gameObject.components.OfType<MonoBehaviour>()) Call(s, "OnTriggerEnter", o);
				}

			foreach (var o in destroys.ToList()) Kill(o);
			destroys.Clear();
			if (load == null) return false;
			if (scenes.TryGetValue(load, out var build)) {
				foreach (var g in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) Kill(g);
				touching.Clear();
				Application.loadedLevelName = load;
				load = null;
				build();
				return true;
			}
			Console.WriteLine("no scene " + load);
			load = null;
			return false;
		}

		/// <summary>A GameObject takes its components and children with it.</summary>
		static void Kill (Object o) {
			o.destroyed = true;
			if (o is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			var g = (GameObject)o;
			foreach (var c2 in g.components.ToList()) c2.destroyed = true;
			foreach (var child in Enumerable.Range(0, g.transform.childCount).Select(g.transform.GetChild).ToList()) Kill(child.gameObject);
			g.transform.parent = null;
			objects.Remove(g);
		}
	}
}
