// Stand-in for the Unity engine (namespace UnityEngine), which can't be had here: a plain scene of
// GameObjects and components with the MonoBehaviour life cycle, transforms, box-collider raycasts,
// and audio and GUI that write what they do. Only the members that the game and the example call.
// The host (the example) hands Application a scene builder and runs the frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T FindObjectOfType<T>() where T : Component
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject g in GameObject.scene)
				foreach (Component c in g.components)
					if (c is T t) found.Add(t);
			return found.ToArray();
		}

		// A copy of the object with copies of its components (the game instantiates only GameObjects).
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components)
				if (!(c is Transform)) copy.add(c.copy());
			return copy;
		}

		public static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in g.components.ToArray()) Destroy(c);
				g.transform.parent = null;
				GameObject.scene.Remove(g);
			}
			else
			{
				Component c = (Component)obj;
				c.gameObject.components.Remove(c);
				(c as MonoBehaviour)?.call("OnDestroy");
			}
			obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		// Every GameObject made, in the order made.
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			add(c);
			return c;
		}

		internal void add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			(c as MonoBehaviour)?.call("Awake");
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public static GameObject Find(string name) { return scene.Find(g => g.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		// This object's and its descendants', depth first.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			collect(transform, found);
			return found.ToArray();
		}

		static void collect<T>(Transform t, List<T> found) where T : Component
		{
			foreach (Component c in t.gameObject.components)
				if (c is T x) found.Add(x);
			foreach (Transform child in t.children) collect(child, found);
		}

		internal Component copy()
		{
			Component c = (Component)MemberwiseClone();
			if (c is MonoBehaviour m) m.started = false;
			return c;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		// Keeps the world position and rotation, as Unity's parent setter does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent is null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent is null ? value : parent.rotation.inverse * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent is null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = (parent is null ? value : parent.rotation.inverse * value).normalized; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public void LookAt(Vector3 target, Vector3 worldUp)
		{
			Vector3 forward = (target - position).normalized;
			Vector3 right = Vector3.cross(worldUp, forward).normalized;
			eulerAngles = Quaternion.eulerFromAxes(forward, right, Vector3.cross(forward, right));
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		// Unity calls Awake, Start, Update and the rest by name, private or not.
		internal void call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Camera : Component { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		// With no speakers here, a source writes what it plays and stops.
		public void Play() { Debug.Log(name + ": play " + clip?.name); }
		public void Stop() { Debug.Log(name + ": stop " + clip?.name); }
	}

	// Blank placeholders with a name.
	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class GUISkin : Object { }

	public class Material : Object
	{
		public Color color;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public BoxCollider collider;
	}

	public static class Physics
	{
		// The nearest box collider that the ray enters ahead of its origin.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				Quaternion back = box.transform.rotation.inverse;
				Vector3 origin = back * (ray.origin - box.transform.position), direction = back * ray.direction;
				float enter = float.MinValue, exit = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float half = box.size[i] / 2, a = (-half - origin[i]) / direction[i], b = (half - origin[i]) / direction[i];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				// A ray that starts inside a box does not hit it.
				if (enter >= 0 && enter <= exit && enter < nearest)
				{
					nearest = enter;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class GUI
	{
		public static GUISkin skin;
		// Host: the boxes drawn in the last frame, with their text.
		public static readonly List<(Rect rect, string text)> boxes = new List<(Rect, string)>();

		public static void Box(Rect position, string text) { boxes.Add((position, text)); }
	}

	public static class Application
	{
		// Host: builds the named scene's objects.
		public static Action<string> sceneBuilder;
		public static string loadedLevelName { get; private set; }
		static double fixedTime;

		public static void LoadLevel(string name)
		{
			foreach (GameObject g in GameObject.scene.ToArray()) Object.Destroy(g);
			loadedLevelName = name;
			Debug.Log("level loaded: " + name);
			sceneBuilder(name);
		}

		// Host: one frame: Start for behaviours new to it, FixedUpdate every 0.02 s of game time,
		// then Update and OnGUI.
		public static void RunFrame(float seconds)
		{
			MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour b in live)
				if (!b.started && !b.destroyed)
				{
					b.started = true;
					b.call("Start");
				}
			for (fixedTime += seconds; fixedTime >= 0.02; fixedTime -= 0.02)
			{
				Time.deltaTime = 0.02f;
				each(live, "FixedUpdate");
			}
			Time.deltaTime = seconds;
			each(live, "Update");
			GUI.boxes.Clear();
			each(live, "OnGUI");
		}

		static void each(MonoBehaviour[] live, string method)
		{
			foreach (MonoBehaviour b in live)
				if (!b.destroyed) b.call(method);
		}
	}
}
