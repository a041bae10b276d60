// Stand-in for the game engine's UnityEngine API: only the members that src/ and the example host call.
// The engine itself is not rebuilt. Scene objects live in a plain list, a frame runs Update, the coroutines
// that are due and OnGUI, and what a player would hear or see is written to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
		/// <summary>
		/// Compares references only, unlike Unity, where a destroyed object also equals null; here
		/// only the bool conversion sees destruction.
		/// </summary>
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !ReferenceEquals(a, b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Destroys a GameObject at once, with its children.</summary>
		public static void Destroy(Object obj)
		{
			// Only GameObjects are destroyed, and at once; Unity also destroys components and
			// delays destruction until after the current Update loop.
			if (obj is not GameObject go || go.destroyed)
			{
				return;
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				Destroy(child.gameObject);
			}
			go.transform.parent = null;
			go.destroyed = true;
			GameObject.live.Remove(go);
		}

		/// <summary>Clones a GameObject with its components and children, at the root of the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Clone();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is accepted, unlike Unity, which throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") {}

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			live.Add(this);
		}

		internal bool activeInHierarchy => this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name) => live.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

		public bool CompareTag(string tag) => this.tag == tag;

		public void SetActive(bool value) => this.activeSelf = value;

		public T GetComponent<T>() where T : Component => this.components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => this.components.FirstOrDefault(type.IsInstanceOfType);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		internal GameObject Clone()
		{
			GameObject copy = new GameObject(this.name) { tag = this.tag, activeSelf = this.activeSelf };
			copy.transform.localPosition = this.transform.localPosition;
			copy.transform.localScale = this.transform.localScale;
			foreach (Component component in this.components.Skip(1))
			{
				copy.components.Add(component.CopyTo(copy));
			}
			foreach (Transform child in this.transform.children)
			{
				GameObject childCopy = child.gameObject.Clone();
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => this.gameObject.transform;
		public override string name { get => this.gameObject.name; set => this.gameObject.name = value; }

		public T GetComponent<T>() where T : Component => this.gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)this.MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	/// <summary>Position and scale only; the world position adds up the parent chain.</summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		internal Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// The parent's scale is ignored, unlike Unity, where the world position applies the
			// parent's scale to the local one.
			get => this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.localPosition;
			set => this.localPosition = this.parentTransform == null ? value : value - this.parentTransform.position;
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get => this.parentTransform;
			set
			{
				Vector3 world = this.position;
				this.parentTransform?.children.Remove(this);
				this.parentTransform = value;
				value?.children.Add(this);
				this.position = world;
			}
		}

		public Transform GetChild(int index) => this.children[index];

		public IEnumerator GetEnumerator() => this.children.ToList().GetEnumerator();
	}

	public class MonoBehaviour : Component
	{
		private readonly List<Routine> routines = new List<Routine>();

		private class Routine
		{
			public IEnumerator body;
			public float wait;
			public int frame;
		}

		/// <summary>Runs the coroutine to its first yield at once.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			this.Step(new Routine { body = routine });
		}

		public static void print(object message) => Console.WriteLine(message);

		private void Step(Routine routine)
		{
			this.routines.Remove(routine);
			if (routine.body.MoveNext())
			{
				routine.wait = routine.body.Current is WaitForSeconds delay ? delay.seconds : 0;
				routine.frame = Engine.frameCount;
				this.routines.Add(routine);
			}
		}

		internal void RunCoroutines()
		{
			foreach (Routine routine in this.routines.ToList())
			{
				if (routine.frame == Engine.frameCount)
				{
					continue;
				}
				routine.wait -= Time.deltaTime;
				if (routine.wait <= 0)
				{
					this.Step(routine);
				}
			}
		}

		/// <summary>
		/// Only public parameterless methods are found, while Unity calls Awake, Update and OnGUI
		/// whatever their access.
		/// </summary>
		internal void Call(string message) => this.GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(this, null);
	}

	/// <summary>The engine's part that loads a scene and runs its frames.</summary>
	public static class Engine
	{
		internal static int frameCount;

		private static List<MonoBehaviour> Behaviours() =>
			GameObject.live.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>Unloads the objects there are, lets build make the new scene's objects, then calls Awake.</summary>
		public static void LoadScene(Action build)
		{
			foreach (GameObject go in GameObject.live.ToList())
			{
				Object.Destroy(go);
			}
			GUI.EndFrame();
			build();
			Behaviours().ForEach(behaviour => behaviour.Call("Awake"));
		}

		/// <summary>One frame: Update, then the coroutines that are due, then OnGUI; then the frame's input is cleared.</summary>
		public static void Frame(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> behaviours = Behaviours();
			behaviours.ForEach(behaviour => behaviour.Call("Update"));
			behaviours.ForEach(behaviour => behaviour.RunCoroutines());
			behaviours.ForEach(behaviour => behaviour.Call("OnGUI"));
			GUI.EndFrame();
			Input.anyKeyDown = false;
			Input.mouseDown = false;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero => new Vector3(0, 0, 0);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		/// <summary>
		/// Exact comparison, unlike Unity's Vector3 ==, which treats nearly equal vectors as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (this.x, this.y, this.z).GetHashCode();

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float distance = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (distance <= maxDistanceDelta)
			{
				return target;
			}
			float f = maxDistanceDelta / distance;
			return current + new Vector3(d.x * f, d.y * f, d.z * f);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	/// <summary>The host sets these for one frame.</summary>
	public static class Input
	{
		public static bool anyKeyDown;
		public static bool mouseDown;
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => this.collider.transform;
	}

	/// <summary>A box of one unit around its object.</summary>
	public class Collider : Component {}

	/// <summary>Looks along +z; a screen point is a world x and y.</summary>
	public class Camera : Component
	{
		/// <summary>
		/// The screen point is used directly as world x and y, whereas Unity maps screen pixels
		/// through the camera's projection.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = new Vector3(position.x, position.y, this.transform.position.z) };
	}

	public static class Physics
	{
		/// <summary>The nearest active object with a Collider under the ray, within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			float nearest = maxDistance;
			foreach (GameObject go in GameObject.live.Where(go => go.activeInHierarchy))
			{
				Collider collider = go.GetComponent<Collider>();
				Vector3 p = go.transform.position;
				float distance = p.z - ray.origin.z;
				if (collider != null && Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.y - ray.origin.y) <= 0.5f && distance >= 0 && distance <= nearest)
				{
					nearest = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>Blank art with a name.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) => this.name = name;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play() => Console.WriteLine("sound: " + this.clip?.name);
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory for the process and shared by every scene, unlike Unity, which
		/// saves them across runs.
		/// </summary>
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static void SetInt(string key, int value) => values[key] = value;

		public static int GetInt(string key) => values.GetValueOrDefault(key);
	}

	public static class Application
	{
		/// <summary>Prints the address; nothing is opened or fetched.</summary>
		public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, unlike Unity, which gives the real screen or window size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		private readonly string name;
		private Color(string name) => this.name = name;
		public static Color red => new Color("red");
		public static Color yellow => new Color("yellow");
		public static Color green => new Color("green");
		public override string ToString() => this.name;
	}

	public enum TextAnchor { MiddleCenter }

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>A label is printed with its colour when it differs from the one shown the frame before.</summary>
	public static class GUI
	{
		public static Color color;
		public static GUISkin skin = new GUISkin();
		private static string shown, drawn;

		/// <summary>
		/// Draws and prints nothing, unlike Unity, which draws a box.
		/// </summary>
		public static void Box(Rect position, string text) {}

		public static void Label(Rect position, string text)
		{
			drawn = text + " (" + color + ")";
			if (drawn != shown)
			{
				Console.WriteLine("label: " + drawn);
			}
		}

		internal static void EndFrame()
		{
			shown = drawn;
			drawn = null;
		}
	}
}
