// A stand-in for the Unity engine: not Unity, only the members that src/ calls, run by a console frame loop
// (Engine) that draws GUI calls as lines of text and takes typed commands as input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero;
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Quaternion {
		public static readonly Quaternion identity;
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public enum KeyCode { Escape, F3 }

	public class GUIStyle { }

	public class Object {
		public string name;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = Copy(original, position + original.transform.position * -1f);
			copy.name = original.name + "(Clone)";
			Engine.Add(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Vector3 shift) {
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.transform.position = original.transform.position + shift;
			foreach (Component c in original.components) {
				// Components are copied field by field, so a reference to another object in the
				// copied hierarchy still points at the original; Unity points it at the matching
				// clone.
				Component n = (Component)c.MemberwiseClone();
				n.gameObject = copy;
				copy.components.Add(n);
			}
			foreach (Transform child in original.transform.children) { Copy(child.gameObject, shift).transform.parent = copy.transform; }
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		/// <summary>
		/// A plain stored position: moving a parent does not move its children here, as it would in
		/// Unity.
		/// </summary>
		public Vector3 position;
		internal List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent {
			get { return up; }
			// The old parent keeps this child in its list, and setting null throws here; Unity
			// moves the child from one parent to the other or detaches it.
			set { up = value; value.children.Add(this); }
		}

		/// <summary>
		/// Returns the direction unchanged, as no rotation is kept; Unity rotates it by the
		/// transform.
		/// </summary>
		public Vector3 TransformDirection(Vector3 direction) { return direction; }
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Collider : Component {
		public Vector3 size;
		public bool isTrigger;

		// How far a point lies from this collider's box; 0 inside it.
		internal float Distance(Vector3 p) {
			Vector3 c = transform.position;
			float dx = Math.Max(Math.Abs(p.x - c.x) - size.x / 2, 0);
			float dy = Math.Max(Math.Abs(p.y - c.y) - size.y / 2, 0);
			float dz = Math.Max(Math.Abs(p.z - c.z) - size.z / 2, 0);
			return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}
	}

	public class CharacterController : Collider {
		HashSet<Collider> inside = new HashSet<Collider>();

		public bool isGrounded { get { return transform.position.y <= 0; } }

		public void Move(Vector3 motion) {
			Vector3 p = transform.position + motion;
			if (p.y < 0) { p.y = 0; }
			transform.position = p;
			// Only moves of a CharacterController fire OnTriggerEnter, on the trigger's scripts
			// alone and invoked with no arguments; Unity also calls it on the mover and passes the
			// other collider.
			foreach (Collider c in Engine.Components<Collider>().Where(c => c.isTrigger)) {
				if (c.Distance(p) > 0) { inside.Remove(c); }
				else if (inside.Add(c)) { Engine.Send(c.gameObject, "OnTriggerEnter"); }
			}
		}
	}

	public static class Physics {
		public static Collider[] OverlapSphere(Vector3 center, float radius) {
			return Engine.Components<Collider>().Where(c => c.Distance(center) <= radius).ToArray();
		}
	}

	public class Light : Component {
		float r;

		public float range {
			get { return r; }
			set { if (value != r) { Console.WriteLine("Light range: " + value.ToString(CultureInfo.InvariantCulture)); } r = value; }
		}
	}

	public static class GUI {
		public static void Box(Rect position, string text, GUIStyle style = null) { Engine.lines.Add("Box: " + text); }
		public static void Label(Rect position, string text, GUIStyle style = null) { Engine.lines.Add("Label: " + text); }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }

		public static bool Button(Rect position, string text) {
			Engine.lines.Add("Button: " + text);
			if (Engine.click != text) { return false; }
			Engine.click = null;
			return true;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			if (Engine.slide != null) { value = Math.Clamp(Engine.slide.Value, leftValue, rightValue); }
			Engine.slide = null;
			Engine.lines.Add("Slider: " + value.ToString(CultureInfo.InvariantCulture));
			return value;
		}

		public static bool Toggle(Rect position, bool value, string text) {
			if (Engine.toggle) { value = !value; }
			Engine.toggle = false;
			Engine.lines.Add("Toggle: " + value + " " + text);
			return value;
		}
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 800;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			Console.WriteLine("Screen: " + width + "x" + height + " fullscreen " + fullscreen);
		}
	}

	public static class Application {
		public static void LoadLevel(string name) { Engine.next = name; }
		public static void Quit() { Engine.quit = true; }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Input {
		public static float GetAxis(string axisName) { return Engine.axes.GetValueOrDefault(axisName); }
		public static bool GetKeyDown(KeyCode key) { return Engine.key == key.ToString(); }
		public static bool GetMouseButton(int button) { return Engine.mouse.Contains(button.ToString()); }
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 s per frame times timeScale; Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	// The host's part: the scenes, the frame loop and the typed commands.
	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> lines = new List<string>();
		public static bool quit;
		internal static string next, click, key;
		internal static float? slide;
		internal static bool toggle;
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> mouse = new HashSet<string>();

		// Puts an object and its children in the scene.
		public static void Add(GameObject o) {
			objects.Add(o);
			foreach (Transform child in o.transform.children) { Add(child.gameObject); }
		}

		internal static List<T> Components<T>() { return objects.SelectMany(o => o.components.OfType<T>()).ToList(); }

		internal static void Send(GameObject o, string message) {
			foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToList()) { Send(m, message); }
		}

		static void Send(MonoBehaviour m, string message) {
			MethodInfo method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) { method.Invoke(m, null); }
		}

		public static void Frame() {
			if (next != null) {
				objects.Clear();
				scenes[next]();
				next = null;
			}
			lines.Clear();
			List<MonoBehaviour> scripts = Components<MonoBehaviour>();
			foreach (MonoBehaviour m in scripts.Where(m => !m.started)) {
				m.started = true;
				Send(m, "Start");
			}
			foreach (MonoBehaviour m in scripts) { Send(m, "Update"); }
			foreach (MonoBehaviour m in scripts) { Send(m, "OnGUI"); }
			click = key = null;
			slide = null;
			toggle = false;
		}

		// Applies one typed command, runs its frame(s) and one more.
		public static void Command(string line) {
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : "";
			string[] args = arg.Split(' ');
			int frames = 1;
			switch (words[0]) {
				case "click": click = arg; break;
				case "key": key = arg; break;
				case "axis": axes[args[0]] = float.Parse(args[1], CultureInfo.InvariantCulture); break;
				case "mouse": if (args[1] == "1") { mouse.Add(args[0]); } else { mouse.Remove(args[0]); } break;
				case "slide": slide = float.Parse(arg, CultureInfo.InvariantCulture); break;
				case "toggle": toggle = true; break;
				case "wait": frames = int.Parse(arg); break;
				case "scene":
					foreach (GameObject o in objects.Where(o => o.transform.parent == null)) {
						Vector3 p = o.transform.position;
						Console.WriteLine(FormattableString.Invariant($"{o.name} ({p.x}, {p.y}, {p.z})"));
					}
					break;
			}
			for (int i = 0; i <= frames; i++) { Frame(); }
		}

		public static void Run(TextReader input) {
			Frame();
			Print();
			string line;
			while (!quit && (line = input.ReadLine()) != null) {
				Command(line);
				Print();
			}
		}

		static void Print() { Console.WriteLine(string.Concat(lines.Select(l => l + "\n"))); }
	}
}
