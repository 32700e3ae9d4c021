// Stand-in for the game engine's scripting API: only what the scripts and the host call. No renderer,
// physics or audio device. Unlike the engine, a destroyed object does not compare equal to null
// (plain C# equality), and Transform.position is a plain stored value with no parent composition.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The stand-in's own surface for the host program, in place of the engine's player loop and scene
	/// files: the scene builders by build index, one frame step, and the mouse button of that frame.
	/// </summary>
	public static class Engine {
		/// <summary>Builds the scene of each build index in code.</summary>
		public static Action[] scenes;
		/// <summary>Mouse button 0 went down this frame.</summary>
		public static bool mouseButtonDown;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static int frame, activeScene, pendingScene = -1;
		internal static AsyncOperation pendingAsync;

		/// <summary>Runs one frame of the given length.</summary>
		public static void Step (float seconds) {
			load ();
			frame++;
			Time.deltaTime = seconds;
			Time.time += seconds;
			awake ();
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (!b.started && b.isActiveAndEnabled) {
					b.started = true;
					b.call ("Start");
				}
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b.started && b.isActiveAndEnabled)
					b.call ("Update");
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!c.owner.gameObject.activeInHierarchy)
					c.done = true;
				if (!c.done && c.ready)
					c.resume ();
			}
			coroutines.RemoveAll (c => c.done);
			if (pendingAsync != null && pendingAsync.allowSceneActivation) {
				pendingScene = pendingAsync.scene;
				pendingAsync.isDone = true;
				pendingAsync = null;
			}
			load ();
		}

		static void awake () {
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (!b.awoken && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					b.call ("Awake");
				}
		}

		static void load () {
			if (pendingScene < 0)
				return;
			activeScene = pendingScene;
			pendingScene = -1;
			foreach (GameObject o in objects.ToArray ())
				if (o.transform.parent == null && !o.kept)
					Object.DestroyImmediate (o);
			scenes [activeScene] ();
			awake ();
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b.isActiveAndEnabled)
					b.call ("OnLevelWasLoaded", activeScene);
		}
	}

	public class Object {
		/// <summary>The object's name.</summary>
		public string name;

		/// <summary>Keeps the root of the object across scene loads.</summary>
		public static void DontDestroyOnLoad (Object target) {
			Transform t = target is Component c ? c.transform : ((GameObject) target).transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.kept = true;
		}

		/// <summary>Destroys the object with its children at once.</summary>
		public static void DestroyImmediate (Object target) {
			GameObject o = (GameObject) target;
			o.transform.parent = null;
			o.destroy ();
		}
	}

	public class Component : Object {
		/// <summary>The object this component is on.</summary>
		public GameObject gameObject { get; internal set; }
		/// <summary>The transform of that object.</summary>
		public Transform transform => gameObject.transform;

		/// <summary>The first component of type T on the same object.</summary>
		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();

		/// <summary>The first component of type T on this object or its parents.</summary>
		public T GetComponentInParent<T> () where T : class {
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T> () is T found)
					return found;
			return null;
		}
	}

	public class Behaviour : Component {
		/// <summary>Enabled behaviours are updated.</summary>
		public bool enabled = true;
		internal bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield now and resumes it each frame after.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine (this, routine);
			c.resume ();
			if (!c.done)
				Engine.coroutines.Add (c);
			return c;
		}

		// Engine messages are found by name, private ones too.
		internal void call (string message, params object[] args) {
			MethodInfo method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : args);
		}
	}

	public class Coroutine {
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		int frame;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		// null waits a frame, WaitForSeconds until the time has come, a Coroutine until it has ended.
		internal bool ready => routine.Current switch {
			null => frame < Engine.frame,
			WaitForSeconds wait => Time.time >= wait.until,
			Coroutine other => other.done,
			_ => true
		};

		internal void resume () {
			frame = Engine.frame;
			do
				done = !routine.MoveNext ();
			while (!done && routine.Current is Coroutine other && other.done);
		}
	}

	public class WaitForSeconds {
		internal readonly float until;

		/// <summary>Waits until the game time has moved on by that much.</summary>
		public WaitForSeconds (float seconds) {
			until = Time.time + seconds;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept, destroyed;

		/// <summary>The object's place in the hierarchy.</summary>
		public Transform transform { get; }
		/// <summary>Set by SetActive.</summary>
		public bool activeSelf { get; private set; } = true;
		/// <summary>Active itself and all its parents.</summary>
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>Creates an empty root object.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		/// <summary>The first active object, in creation order, whose name and parents' names end with the path.</summary>
		public static GameObject Find (string path) {
			string[] names = path.Split ('/');
			return Engine.objects.Find (o => o.activeInHierarchy && o.transform.endsWith (names));
		}

		/// <summary>Activates or deactivates the object.</summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		/// <summary>The first component of type T.</summary>
		public T GetComponent<T> () where T : class => components.Find (c => c is T) as T;

		/// <summary>Adds a component of type T.</summary>
		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour b)
				Engine.behaviours.Add (b);
			return component;
		}

		internal void destroy () {
			destroyed = true;
			Engine.objects.Remove (this);
			Engine.behaviours.RemoveAll (b => b.gameObject == this);
			foreach (Transform child in transform.children)
				child.gameObject.destroy ();
		}
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		/// <summary>Stored as it is set; not composed with the parent's.</summary>
		public Vector3 position, localEulerAngles;

		/// <summary>The parent, or null at the root.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		/// <summary>Turns the object by angle degrees about the axis.</summary>
		public void Rotate (Vector3 axis, float angle) {
			localEulerAngles = localEulerAngles + axis * angle;
		}

		/// <summary>The descendant at the child path, active or not.</summary>
		public Transform Find (string path) {
			Transform t = this;
			foreach (string name in path.Split ('/'))
				if ((t = t.children.Find (c => c.gameObject.name == name)) == null)
					return null;
			return t;
		}

		/// <summary>The same as Find.</summary>
		public Transform FindChild (string path) => Find (path);

		/// <summary>The children.</summary>
		public IEnumerator GetEnumerator () => children.GetEnumerator ();

		internal bool endsWith (string[] names) {
			Transform t = this;
			for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.gameObject.name != names [i])
					return false;
			return true;
		}
	}

	public class Camera : Behaviour {
		/// <summary>The first enabled camera active in the hierarchy.</summary>
		public static Camera main => Engine.objects.Find (o => o.GetComponent<Camera> () is Camera c && c.isActiveAndEnabled)?.GetComponent<Camera> ();
	}

	public class Collider : Behaviour {
	}

	public class Renderer : Component {
		/// <summary>The material drawn.</summary>
		public Material sharedMaterial;
	}

	public class Material : Object {
	}

	public class AudioSource : Behaviour {
		/// <summary>The clip played.</summary>
		public AudioClip clip;

		/// <summary>No audio device: nothing is heard.</summary>
		public void Play () {
		}

		/// <summary>No audio device: nothing to stop.</summary>
		public void Stop () {
		}
	}

	public class AudioClip : Object {
		/// <summary>Length in seconds.</summary>
		public float length { get; private set; }

		/// <summary>A silent clip of that many samples.</summary>
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float) lengthSamples / frequency };
		}
	}

	public class CanvasGroup : Component {
		/// <summary>Opacity of the group, 0 to 1.</summary>
		public float alpha = 1f;
	}

	public struct Vector3 {
		/// <summary>The coordinates.</summary>
		public float x, y, z;

		/// <summary>The up axis.</summary>
		public static readonly Vector3 up = new Vector3 (0f, 1f, 0f);

		/// <summary>A vector of these coordinates.</summary>
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static bool operator == (Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object other) => other is Vector3 v && v == this;
		public override int GetHashCode () => (x, y, z).GetHashCode ();

		/// <summary>current moved toward target by at most maxDistanceDelta.</summary>
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float distance = (float) Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
			return distance <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / distance);
		}
	}

	public struct Color {
		/// <summary>Red, green, blue and alpha, 0 to 1.</summary>
		public float r, g, b, a;

		/// <summary>A colour of these components.</summary>
		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		/// <summary>t bounced between 0 and length.</summary>
		public static float PingPong (float t, float length) => length - Math.Abs (t % (2f * length) - length);

		/// <summary>current moved toward target by at most maxDelta.</summary>
		public static float MoveTowards (float current, float target, float maxDelta) =>
			Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;

		/// <summary>The point t of the way from a to b, t clamped to 0..1.</summary>
		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
	}

	public static class Time {
		/// <summary>Game time of this frame in seconds.</summary>
		public static float time { get; internal set; }
		/// <summary>The length of this frame in seconds.</summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		/// <summary>The button went down this frame (the host's input).</summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && Engine.mouseButtonDown;
	}

	public static class Application {
		/// <summary>Ends the game.</summary>
		public static void Quit () {
			Console.WriteLine ("Application quit");
			Environment.Exit (0);
		}
	}

	public static class Debug {
		/// <summary>Prints the message as a line.</summary>
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public class AsyncOperation {
		internal int scene, frame;

		/// <summary>0.9 from the frame after the load began.</summary>
		public float progress => Engine.frame > frame ? 0.9f : 0f;
		/// <summary>The scene has loaded.</summary>
		public bool isDone { get; internal set; }
		/// <summary>Lets the scene load at the end of this frame.</summary>
		public bool allowSceneActivation = true;
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		/// <summary>The scene's build index.</summary>
		public int buildIndex;
	}

	public static class SceneManager {
		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadScene (int sceneBuildIndex) {
			Engine.pendingScene = sceneBuildIndex;
		}

		/// <summary>Loads the scene once allowSceneActivation is true.</summary>
		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex) {
			return Engine.pendingAsync = new AsyncOperation { scene = sceneBuildIndex, frame = Engine.frame };
		}

		/// <summary>The scene loaded last.</summary>
		public static Scene GetActiveScene () => new Scene { buildIndex = Engine.activeScene };
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		/// <summary>The text shown.</summary>
		public string text = string.Empty;
		/// <summary>Its colour.</summary>
		public Color color = new Color (1f, 1f, 1f, 1f);
	}
}
