// A plain stand-in of the Unity engine, not the engine: only the members that src/ and the start call.
// No renderer and no real physics: boxes that never turn, rays, and the frame that calls the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new (0, 1, 0);
		public static Vector3 forward => new (0, 0, 1);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator - (Vector3 a) => -1 * a;
		public static Vector3 operator * (float f, Vector3 a) => new (f * a.x, f * a.y, f * a.z);
		public static Vector3 operator * (Vector3 a, float f) => f * a;
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		N.Quaternion q;
		const float degree = MathF.PI / 180;
		public static Quaternion identity => new () { q = N.Quaternion.Identity };
		// in degrees, turned about z, then x, then y
		public static Quaternion Euler (Vector3 e) => new () { q = N.Quaternion.CreateFromYawPitchRoll (e.y * degree, e.x * degree, e.z * degree) };
		public static Quaternion Inverse (Quaternion a) => new () { q = N.Quaternion.Inverse (a.q) };
		public static Quaternion operator * (Quaternion a, Quaternion b) => new () { q = a.q * b.q };
		public static Vector3 operator * (Quaternion a, Vector3 v) {
			var r = N.Vector3.Transform (new N.Vector3 (v.x, v.y, v.z), a.q);
			return new (r.X, r.Y, r.Z);
		}
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Min (float a, float b) => MathF.Min (a, b);
		public static float Max (float a, float b) => MathF.Max (a, b);
		public static float Sin (float f) => MathF.Sin (f);
		public static float Cos (float f) => MathF.Cos (f);
		public static float Asin (float f) => MathF.Asin (f);
		public static int FloorToInt (float f) => (int) MathF.Floor (f);
	}

	public static class Time {
		// one frame is one physics step
		public static float deltaTime => 0.02f;
	}

	public static class Application {
		internal static bool quit;
		public static void Quit () => quit = true;
	}

	public class Object {
		internal static List<GameObject> live = new ();
		public virtual string name { get; set; }
		internal static List<T> All<T> () => live.SelectMany (g => g.components).OfType<T> ().ToList ();
		public static Object FindObjectOfType (Type type) => All<Component> ().FirstOrDefault (type.IsInstanceOfType);
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform { get; }
		internal List<Component> components = new ();
		public GameObject (string name) {
			this.name = name;
			live.Add (this);
			transform = AddComponent<Transform> ();
		}
		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public static void print (object message) => Console.WriteLine (message);
		// the engine calls a script's methods by name, private ones too
		internal void Call (string method, params object[] args) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field here, so setting it keeps the local position, unlike Unity, where
		/// assigning parent keeps the world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public void Rotate (Vector3 eulers) => localRotation *= Quaternion.Euler (eulers);
		public Transform Find (string name) => All<Transform> ().FirstOrDefault (t => t.parent == this && t.name == name);
	}

	// mass 1 and no gravity
	public class Rigidbody : Component {
		public Vector3 velocity;
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		/// <summary>
		/// Moves at once in this stub, unlike Unity, which carries the body there in the next
		/// physics step.
		/// </summary>
		public void MovePosition (Vector3 position) => transform.position = position;
		public void AddForce (Vector3 force) => velocity += force * Time.deltaTime;
	}

	// a box of the given size, centred on its object and never turned
	public class Collider : Component {
		public Vector3 size;
		public bool isTrigger;
		internal bool Overlaps (Collider other) {
			Vector3 d = transform.position - other.transform.position, s = 0.5f * (size + other.size);
			for (int i = 0; i < 3; i++)
				if (MathF.Abs (d[i]) >= s[i]) return false;
			return true;
		}
		// how far along the ray it enters the box, or -1 where the ray misses it
		internal float Enter (Ray ray) {
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float c = transform.position[i] - ray.origin[i], a = (c - size[i] / 2) / ray.direction[i], b = (c + size[i] / 2) / ray.direction[i];
				near = MathF.Max (near, MathF.Min (a, b));
				far = MathF.Min (far, MathF.Max (a, b));
			}
			return near <= far ? near : -1;
		}
	}

	public class Collision {
		public Collider collider;
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Transform transform;
		public Vector3 point;
	}

	public class Camera : Behaviour {
		/// <summary>
		/// First camera in this stub whatever its tag, where Unity's main is the camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => All<Camera> ().FirstOrDefault ();
		// a 640 x 480 screen, 60 degrees high
		public Ray ScreenPointToRay (Vector3 pos) {
			float k = MathF.Tan (MathF.PI / 6) / 240;
			return new Ray { origin = transform.position, direction = transform.rotation * new Vector3 ((pos.x - 320) * k, (pos.y - 240) * k, 1) };
		}
	}

	public static class Physics {
		/// <summary>
		/// Hits boxes that hold the ray's origin at distance 0, unlike Unity, whose raycasts miss
		/// colliders containing their origin.
		/// </summary>
		public static RaycastHit[] RaycastAll (Ray ray) => Object.All<Collider> ().Select (c => (c, t: c.Enter (ray))).Where (h => h.t >= 0)
			.Select (h => new RaycastHit { transform = h.c.transform, point = ray.origin + h.t * ray.direction }).ToArray ();
	}

	public enum KeyCode { W, A, S, D, R, Escape, Mouse0, Mouse1 }

	// the start feeds it one typed line a frame
	public static class Input {
		static HashSet<KeyCode> held = new (), before = new ();
		static Vector3 mouse = new (320, 240, 0), last = mouse;
		internal static void Feed (HashSet<KeyCode> keys, Vector3 position) => (before, held, last, mouse) = (held, keys, mouse, position);
		public static Vector3 mousePosition => mouse;
		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetMouseButton (int button) => GetKey (KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown (int button) => GetMouseButton (button) && !before.Contains (KeyCode.Mouse0 + button);
		public static float GetAxisRaw (string axis) => GetAxis (axis);
		/// <summary>
		/// No smoothing here, and any other axis name gives Mouse Y, where Unity throws for an axis
		/// that is not set up.
		/// </summary>
		public static float GetAxis (string axis) => axis switch {
			"Vertical" => Axis (KeyCode.W, KeyCode.S),
			"Horizontal" => Axis (KeyCode.D, KeyCode.A),
			"Mouse X" => (mouse.x - last.x) * 0.1f,
			_ => (mouse.y - last.y) * 0.1f
		};
		static float Axis (KeyCode plus, KeyCode minus) => (GetKey (plus) ? 1 : 0) - (GetKey (minus) ? 1 : 0);
	}

	// the frame, which the start runs once for each frame of input
	public static class Engine {
		static HashSet<(Collider, Collider)> touching = new ();
		/// <summary>
		/// Disabled scripts are called too, unlike Unity, which skips Update and FixedUpdate on
		/// them.
		/// </summary>
		internal static void Call (string method) => Object.All<MonoBehaviour> ().ForEach (b => b.Call (method));
		internal static void Frame () {
			Call ("FixedUpdate");
			foreach (var body in Object.All<Rigidbody> ())
				body.transform.position += body.velocity * Time.deltaTime;
			// each pair of boxes that begins to overlap, one with a body at least, is told once on each side
			var colliders = Object.All<Collider> ();
			var now = new HashSet<(Collider, Collider)> ();
			foreach (var a in colliders)
				foreach (var b in colliders)
					if (a != b && (a.GetComponent<Rigidbody> () != null || b.GetComponent<Rigidbody> () != null) && a.Overlaps (b) && now.Add ((a, b)) && !touching.Contains ((a, b)))
						foreach (var script in a.gameObject.components.OfType<MonoBehaviour> ())
							if (a.isTrigger || b.isTrigger) script.Call ("OnTriggerEnter", b);
							else script.Call ("OnCollisionEnter", new Collision { collider = b });
			touching = now;
			Call ("Update");
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// the start's scenes, each built in code
		public static List<Action> scenes = new ();
		// drops every object, builds the scene afresh and starts its scripts
		public static void LoadScene (int sceneBuildIndex) {
			// Loads at once, where Unity finishes a LoadScene on the next frame.
			Object.live.Clear ();
			scenes[sceneBuildIndex] ();
			Engine.Call ("Start");
		}
	}
}
