// Stand-in for the Unity engine (not the engine itself): only the members that the scripts, the
// example host and the tests call, with the engine's behaviour those scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string objectname;
		public virtual string name { get { return objectname; } set { objectname = value; } }
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }
		public static void Destroy (Object o) { Engine.destroys.Add(o); }
		public static void DontDestroyOnLoad (Object o) { ((o as Component)?.gameObject ?? (GameObject)o).kept = true; }

		/// <summary>A copy of the GameObject and its components; fields that pointed at the original's own parts point at the copy's.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			var map = new Dictionary<Object, Object> { { source, copy }, { source.transform, copy.transform } };
			foreach (var c in source.components.Skip(1)) {
				var k = (Component)c.MemberwiseClone();
				map[c] = k;
				copy.components.Add(k);
			}
			foreach (var k in copy.components.Skip(1))
				for (var t = k.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(k) is Object v && map.TryGetValue(v, out var n)) f.SetValue(k, n);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject (string name) {
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}
		public bool active { get { return activeSelf; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		/// <summary>Runs the method, public or not, on each of this object's scripts that has it.</summary>
		public void SendMessage (string method) {
			// A method that no script has is skipped without a word here, unlike Unity, which by
			// default logs an error when a message finds no receiver.
			foreach (var s in components.OfType<MonoBehaviour>().ToList()) Engine.Call(s, method);
		}
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		public static GameObject FindWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that no project setting defines gives an empty array here, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 position {
			// Parent positions are simply added, and parent rotation is ignored, unlike Unity,
			// where a parent's rotation and scale turn the local offset.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Transform parent {
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { return magnitude == 0 ? zero : this * (1 / magnitude); } }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
	}

	/// <summary>A plain stand-in: it holds only the direction it faces.</summary>
	public struct Quaternion {
		Vector3 facing;
		public Vector3 forward { get { return facing.magnitude == 0 ? new Vector3(0, 0, 1) : facing; } }
		public static Quaternion LookRotation (Vector3 forward) { return new Quaternion { facing = forward.normalized }; }
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			return LookRotation(a.forward * (1 - t) + b.forward * t);
		}
	}

	/// <summary>A pinhole camera with a fixed screen, looking along its rotation.</summary>
	public class Camera : Behaviour {
		public const float width = 800, height = 480, focal = 400;
		/// <summary>
		/// Any live camera is taken, whatever its tag, unlike Unity, which requires the MainCamera
		/// tag.
		/// </summary>
		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(); } }
		Vector3 right { get { var f = transform.rotation.forward; return new Vector3(f.z, 0, -f.x).normalized; } }
		Vector3 up { get { var f = transform.rotation.forward; var r = right; return new Vector3(f.y * r.z - f.z * r.y, f.z * r.x - f.x * r.z, f.x * r.y - f.y * r.x); } }
		public Ray ScreenPointToRay (Vector3 point) {
			var direction = transform.rotation.forward + right * ((point.x - width / 2) / focal) + up * ((point.y - height / 2) / focal);
			return new Ray(transform.position, direction);
		}
		public Vector3 WorldToScreenPoint (Vector3 point) {
			var d = point - transform.position;
			var z = Vector3.Dot(d, transform.rotation.forward);
			return new Vector3(width / 2 + focal * Vector3.Dot(d, right) / z, height / 2 + focal * Vector3.Dot(d, up) / z, z);
		}
	}

	public class Canvas : Behaviour { }
	public class AudioSource : Behaviour { }
	public class AudioClip : Object { }

	/// <summary>A sphere.</summary>
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f, stoppingDistance;
		Vector3? destination;
		public bool SetDestination (Vector3 target) { destination = target; return true; }
		/// <summary>
		/// Moves in a straight line toward the target, with no navigation mesh, and stops short by
		/// stoppingDistance.
		/// </summary>
		void Update () {
			if (destination == null) return;
			var d = destination.Value - transform.position;
			var step = Math.Min(speed * Time.deltaTime, d.magnitude - stoppingDistance);
			if (step > 0) transform.position = transform.position + d.normalized * step;
		}
	}

	public class Animation : Behaviour {
		public string playing = "";
		public void Play (string clip) { playing = clip; }
		public void Stop (string clip) { if (playing == clip) playing = ""; }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		/// <summary>
		/// Values are kept in memory for the run only and are never saved to disk, unlike Unity.
		/// </summary>
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void DeleteAll () { values.Clear(); }
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static void LoadLevel (string name) { Engine.load = name; }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range (int min, int max) { return random.Next(min, max); }
		public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class LayerMask {
		static readonly List<string> layers = new List<string> { "Default" };
		public static int NameToLayer (string name) {
			// An unknown name is added as a new layer here, unlike Unity, which returns −1.
			if (!layers.Contains(name)) layers.Add(name);
			return layers.IndexOf(name);
		}
	}

	/// <summary>The host sets the tap and its point for one frame.</summary>
	public static class Input {
		public static bool tapped;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown (int button) { return button == 0 && tapped; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		/// <summary>The nearest collider sphere the ray meets, skipping one that holds the ray's origin.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Engine.Live<Collider>()) {
				var o = ray.origin - c.transform.position;
				var b = Vector3.Dot(o, ray.direction);
				var disc = b * b - Vector3.Dot(o, o) + c.radius * c.radius;
				var d = -b - (float)Math.Sqrt(disc);
				if (o.magnitude <= c.radius || disc < 0 || d < 0 || d >= hit.distance) continue;
				hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
			}
			return hit.collider != null;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public class ButtonClickedEvent {
			readonly List<Action> listeners = new List<Action>();
			public void AddListener (Action call) { listeners.Add(call); }
			public void Invoke () { foreach (var call in listeners.ToList()) call(); }
		}
	}
}

namespace UnityEngine.Advertisements { }
namespace AudienceNetwork { }
