// Stand-in for the Unity engine, which cannot run here. Not a rebuilt engine: only the members that
// the scripts in src/Assets, the start and the tests call, doing the plain work the scripts rely on.
// Host is the stand-in's own part: the level's objects, the frames, the input fed and what was drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Only a GameObject can be destroyed here, as the cast shows, while Unity's Destroy also
		/// removes a single component.
		/// </summary>
		public static void Destroy(Object o) { Host.doomed.Add((GameObject)o); }

		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Clone();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour b in Host.Behaviours(copy.Tree())) Host.Call(b, "Awake");
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public static GameObject Find(string name) { return Host.scene.FirstOrDefault(o => o.name == name); }

		/// <summary>
		/// Any tag is accepted here, and an unused one gives an empty array, unlike Unity, which
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.scene.Where(o => o.tag == tag).ToArray(); }

		// as Unity's loader does: a field the level leaves unset is a new [Serializable] object or an empty array
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			foreach (FieldInfo f in typeof(T).GetFields())
				if (f.GetValue(c) == null && f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.GetValue(c) == null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public Component[] GetComponentsInChildren(Type type)
		{
			return components.Where(type.IsInstanceOfType).Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren(type))).ToArray();
		}

		// the object and every object below it
		internal IEnumerable<GameObject> Tree() { return GetComponentsInChildren(typeof(Transform)).Select(t => t.gameObject); }

		internal GameObject Clone()
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components)
				if (c is Transform) continue;
				else copy.components.Add(c.Copy(copy));
			foreach (Transform child in transform.children) child.gameObject.Clone().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }

		internal virtual Component Copy(GameObject to)
		{
			// MemberwiseClone is shallow, so arrays and [Serializable] objects stay shared, and
			// references into the copied tree still point at the original. Unity's Instantiate
			// copies serialized fields and points references within the tree at the copies.
			Component c = (Component)MemberwiseClone();
			c.gameObject = to;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// Setting a parent only adds the child to the new parent's list. The old parent keeps the
		/// child, and the child's position does not follow the parent, unlike Unity.
		/// </summary>
		public Transform parent { set { value.children.Add(this); } }

		public Transform GetChild(int index) { return children[index]; }

		public void Translate(float x, float y, float z) { position = position + TransformDirection(new Vector3(x, y, z)); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		// turns about the upright axis to face the point
		public void LookAt(Vector3 point)
		{
			// Height is ignored here, whereas Unity's LookAt also tilts toward a point above or
			// below.
			double half = Math.Atan2(point.x - position.x, point.z - position.z) / 2;
			rotation = new Quaternion { y = (float)Math.Sin(half), w = (float)Math.Cos(half) };
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true after the call, where Unity clears it once the clip ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			Host.heard.Add(clip ? clip.name : gameObject.name);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;
	}

	public class Texture : Object { }

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Copy(GameObject to)
		{
			Renderer r = (Renderer)base.Copy(to);
			r.material = new Material { color = material.color, mainTexture = material.mainTexture, mainTextureScale = material.mainTextureScale };
			return r;
		}
	}

	public class GUIText : Component
	{
		public string text = "";
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		/// <summary>
		/// Compares exactly, while Unity's == counts vectors within a small distance as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }

		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }

		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		// a negative step moves away from the target
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (length == 0 || length <= maxDistanceDelta) return target;
			return current + d * (maxDistanceDelta / length);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		// the default (all zero) turns nothing, like the identity
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static Color clear { get { return new Color(0, 0, 0, 0); } }

		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }

		public override string ToString() { return string.Format("at {0:0},{1:0} {2:0}x{3:0}", x, y, width, height); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }

		public static float Round(float f) { return (float)Math.Round(f); }
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		public static void InitState(int seed) { source = new System.Random(seed); }

		public static float value { get { return (float)source.NextDouble(); } }

		public static int Range(int min, int max) { return source.Next(min, max); }

		/// <summary>
		/// Never returns max, as NextDouble is below 1, whereas Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts a fixed 0.02 seconds, whereas Unity measures each frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public static class Input
	{
		/// <summary>
		/// The button argument is ignored: any button reads the one held flag.
		/// </summary>
		public static bool GetMouseButton(int button) { return Host.held; }

		public static bool GetMouseButtonUp(int button) { return Host.wasHeld && !Host.held; }

		public static bool GetKeyDown(string name) { return Host.keys.Contains(name); }
	}

	public static class GUI
	{
		public static Color color = Color.white;

		public static void Label(Rect position, string text, GUIStyle style) { Host.Draw("label", text, position, style); }

		public static void Label(Rect position, string text) { Label(position, text, null); }

		public static void DrawTexture(Rect position, Texture image) { Host.Draw("texture", image ? image.name : "none", position, null); }

		// a click is taken by the first button that holds it
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Host.Draw("button", text, position, style);
			if (Host.clickTaken || !Input.GetMouseButtonUp(0) || !position.Contains(Host.mouse)) return false;
			return Host.clickTaken = true;
		}

		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			Host.Draw("button", text, position, style);
			return Input.GetMouseButton(0) && position.Contains(Host.mouse);
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Host.next = name; }

		public static void Quit() { Host.quit = true; }
	}

	public static class Host
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static string level, next;
		public static bool quit, held, wasHeld, clickTaken;
		public static Vector2 mouse;
		public static HashSet<string> keys = new HashSet<string>();
		public static List<string> screen = new List<string>(), heard = new List<string>();
		public static List<Exception> errors = new List<Exception>();
		internal static List<GameObject> doomed = new List<GameObject>();

		// a prefab is not in the level: Find does not see it and no script runs on it
		public static GameObject Prefab(GameObject o)
		{
			foreach (GameObject part in o.Tree()) scene.Remove(part);
			return o;
		}

		public static void Load(string name)
		{
			foreach (GameObject o in scene.Where(o => !o.kept).ToList()) Gone(o);
			level = name;
			int before = scene.Count;
			levels[name]();
			foreach (MonoBehaviour b in Behaviours(scene.Skip(before))) Call(b, "Awake");
			Flush();
			foreach (MonoBehaviour b in Behaviours(scene)) Call(b, "OnLevelWasLoaded", levels.Keys.ToList().IndexOf(name));
		}

		public static void Frame()
		{
			clickTaken = false;
			List<MonoBehaviour> all = Behaviours(scene);
			foreach (MonoBehaviour b in all.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in all) Call(b, "Update");
			foreach (Rigidbody body in scene.SelectMany(o => o.components).OfType<Rigidbody>()) body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			// the input's pass, where a click is taken, then the repaint that is kept;
			// once more when a level is to load: that picture stays while it loads
			all.ForEach(b => Call(b, "OnGUI"));
			for (int pass = 0; pass < (next == null ? 1 : 2); pass++)
			{
				screen.Clear();
				all.ForEach(b => Call(b, "OnGUI"));
			}
			wasHeld = held;
			keys.Clear();
			Flush();
			if (next == null) return;
			string name = next;
			next = null;
			Load(name);
		}

		internal static void Draw(string kind, string text, Rect position, GUIStyle style)
		{
			screen.Add(kind + " \"" + text + "\" " + position + (style != null && style.name != "" ? " " + style.name : ""));
		}

		// the script's own method of that name, as Unity finds it; an exception is kept and the frame goes on
		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			// GetMethod finds public methods only, whereas Unity also calls private Start, Update
			// and OnGUI.
			MethodInfo m = b.GetType().GetMethod(method);
			if (m == null || !b) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
		{
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		static void Flush()
		{
			foreach (GameObject o in doomed.ToList()) Gone(o);
			doomed.Clear();
		}

		static void Gone(GameObject o)
		{
			foreach (GameObject part in o.Tree())
			{
				scene.Remove(part);
				part.destroyed = true;
				part.components.ForEach(c => c.destroyed = true);
			}
		}
	}
}
