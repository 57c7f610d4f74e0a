// Stand-in for the Unity engine (UnityEngine): only the members that src/ calls. It draws, plays and
// simulates nothing; Engine.Step runs one frame in place of the engine's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject> ();
		// Set up by the host: scene i of the build, as the editor would lay it out.
		public static Action[] scenes;
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static int frame;

		public static void Step (float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> behaviours = scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
			// OnEnable runs here only on a behaviour's first frame, just before Start, unlike
			// Unity, which calls it as soon as the enabled object is created or loaded.
			foreach (MonoBehaviour b in behaviours.Where (b => !b.started)) {
				b.started = true;
				b.Call ("OnEnable");
				b.Call ("Start");
			}
			foreach (MonoBehaviour b in behaviours)
				if (b.gameObject.activeInHierarchy)
					b.Call ("Update");
			foreach (Coroutine c in routines.ToArray ())
				if (c.frame < frame && c.until <= Time.time)
					c.Next ();
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal float until;
		internal int frame;
		internal bool invoke;

		// Runs the routine to its next yield; it stops with its object.
		internal void Next () {
			if (!owner.gameObject.activeInHierarchy || !body.MoveNext ())
				Engine.routines.Remove (this);
			else {
				until = body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
				frame = Engine.frame;
			}
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// The rotation argument is ignored and children are not copied, unlike Unity, which
		/// applies the rotation and clones the whole hierarchy.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject o = new GameObject (original.name + "(Clone)") { tag = original.tag };
			o.components.Clear ();
			foreach (Component c in original.components) {
				Component copy = (Component) c.MemberwiseClone ();
				copy.gameObject = o;
				o.components.Add (copy);
			}
			o.transform = o.GetComponent<Transform> ();
			o.transform.parent = null;
			o.transform.children = new List<Transform> ();
			o.transform.position = position;
			return o;
		}

		/// <summary>
		/// Only GameObjects work here and they leave the scene at once, unlike Unity, which also
		/// destroys components and does so after the current frame's updates.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject o = (GameObject) obj;
			o.destroyed = true;
			Engine.scene.Remove (o);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public List<Component> components = new List<Component> ();
		public Transform transform;
		internal bool active = true, destroyed;

		// A prefab stays out of the scene: it is not found and not updated, only copied.
		public GameObject (string name, bool prefab = false) {
			this.name = name;
			transform = AddComponent<Transform> ();
			if (!prefab)
				Engine.scene.Add (this);
		}

		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T> () where T : Component, new () {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value) {
			if (value == active)
				return;
			active = value;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().Where (b => b.started))
				b.Call (value ? "OnEnable" : "OnDisable");
		}

		public static GameObject Find (string name) => Engine.scene.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.scene.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public Component GetComponent (Type type) => gameObject.components.FirstOrDefault (type.IsInstanceOfType);

		public T GetComponentInChildren<T> () {
			T c = GetComponent<T> ();
			foreach (Transform t in transform.children)
				if (c == null && t.gameObject.activeInHierarchy)
					c = t.GetComponentInChildren<T> ();
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal void Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);

		// The routine's first part runs at once; the rest after each yield, in later frames.
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, body = routine };
			Engine.routines.Add (c);
			c.Next ();
			return c;
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) => StartCoroutine (Repeat (methodName, Time.time + time, repeatRate)).invoke = true;

		public void CancelInvoke () => Engine.routines.RemoveAll (c => c.owner == this && c.invoke);

		IEnumerator Repeat (string methodName, float next, float repeatRate) {
			while (true) {
				for (; next <= Time.time; next += repeatRate)
					Call (methodName);
				yield return null;
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3 (1, 1, 1);
		public Transform parent;
		public List<Transform> children = new List<Transform> ();

		/// <summary>
		/// Only positions add up here and parent rotation and scale are ignored, unlike Unity,
		/// where they also shape the world position.
		/// </summary>
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Vector3 right => Turn (Vector3.right);
		public Vector3 up => Turn (Vector3.up);

		/// <summary>
		/// A null parent throws here, unlike Unity, where SetParent (null) detaches the transform.
		/// </summary>
		public void SetParent (Transform p) {
			Vector3 world = position;
			parent?.children.Remove (this);
			parent = p;
			p.children.Add (this);
			position = world;
		}

		// Turns v by localEulerAngles in the engine's order: z, then x, then y.
		Vector3 Turn (Vector3 v) {
			Vector3 a = localEulerAngles * (MathF.PI / 180);
			System.Numerics.Vector3 t = System.Numerics.Vector3.Transform (new (v.x, v.y, v.z), System.Numerics.Quaternion.CreateFromYawPitchRoll (a.y, a.x, a.z));
			return new Vector3 (t.X, t.Y, t.Z);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public float sqrMagnitude => x * x + y * y + z * z;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => a * (1 / d);
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion ();
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

		public static Color Lerp (Color a, Color b, float t) {
			t = Math.Clamp (t, 0, 1);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString () => $"({r:0.##}, {g:0.##}, {b:0.##})";
	}

	public static class Mathf {
		public static float PingPong (float t, float length) {
			t %= 2 * length;
			return t <= length ? t : 2 * length - t;
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
		public static float Range (float min, float max) => min + (float) random.NextDouble () * (max - min);
		public static float value => (float) random.NextDouble ();
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		/// <summary>
		/// Values live in memory for this process only, unlike Unity, which keeps them between
		/// runs.
		/// </summary>
		public static int GetInt (string key) => prefs.TryGetValue (key, out object v) ? (int) v : 0;
		public static void SetInt (string key, int value) => prefs[key] = value;
		public static string GetString (string key) => prefs.TryGetValue (key, out object v) ? (string) v : "";
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class RequireComponent : Attribute {
		public RequireComponent (Type requiredComponent) { }
	}

	public class Sprite : Object { }

	public class Camera : Behaviour {
		public Color backgroundColor;
	}

	public class Material : Object {
		public Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public void SetColor (string name, Color value) => colors[name] = value;
	}

	public class MeshRenderer : Component {
		public Material material = new Material ();
	}

	public class Mesh : Object {
		public Vector3[] normals = new Vector3[0];
		public List<int[]> triangles = new List<int[]> ();
		public int subMeshCount => triangles.Count;

		public int[] GetTriangles (int submesh) => (int[]) triangles[submesh].Clone ();
		public void SetTriangles (int[] triangles, int submesh) => this.triangles[submesh] = triangles;
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
		Mesh own;

		// The object's own copy of sharedMesh, made on first access.
		public Mesh mesh => own ??= new Mesh { normals = (Vector3[]) sharedMesh.normals.Clone (), triangles = sharedMesh.triangles.Select (t => (int[]) t.Clone ()).ToList () };
	}

	public class MeshCollider : Component {
		public Mesh sharedMesh;
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;

		// An impulse on a body of mass 1 adds to its velocity.
		public void AddForce (Vector3 force, ForceMode mode) => velocity += force;
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Nothing is played: isPlaying stays true until Stop, while in Unity it turns false when
		/// the clip ends.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class AudioListener : Behaviour {
		public static bool pause;
	}

	public class Animator : Behaviour {
		// Stands in for the controller asset: the state that each bool parameter leads to.
		public Dictionary<string, string> transitions = new Dictionary<string, string> ();
		string state = "";

		public void SetBool (string name, bool value) {
			if (value && transitions.ContainsKey (name))
				state = transitions[name];
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) => new AnimatorStateInfo { state = state };
	}

	public struct AnimatorStateInfo {
		internal string state;

		public bool IsName (string name) => name == state;
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.EventSystems {
	public interface IPointerClickHandler {
		void OnPointerClick (PointerEventData eventData);
	}

	public interface IPointerDownHandler {
		void OnPointerDown (PointerEventData eventData);
	}

	public class PointerEventData { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// Clears the scene and sets up scene sceneBuildIndex from Engine.scenes.
		public static void LoadSceneAsync (int sceneBuildIndex) {
			foreach (GameObject o in Engine.scene)
				o.destroyed = true;
			Engine.scene.Clear ();
			Engine.scenes[sceneBuildIndex] ();
		}
	}
}

namespace UnityEngine.Events { }

namespace UnityEngine.SocialPlatforms { }
