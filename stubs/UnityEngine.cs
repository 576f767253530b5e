// A stand-in for the Unity engine, not Unity itself: only the members that the scripts, the example
// and the tests call, each doing its work plainly. Engine is the stand-in's own part: the host
// registers its scenes there and runs the frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();

		internal static bool IsLive(GameObject gameObject)
		{
			return objects.Contains(gameObject) && gameObject.activeInHierarchy;
		}

		// One frame: Start once for each new behaviour, then Update for each; objects made during the frame wait
		// for the next, and those destroyed during it go at its end.
		public static void RunFrame()
		{
			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.started && IsLive(behaviour.gameObject)) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (IsLive(behaviour.gameObject))
					Call(behaviour, "Update");
			}
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			Time.time += Time.deltaTime;
		}

		static void Call(MonoBehaviour behaviour, string method)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Object
	{
		public string name;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject from = original as GameObject;
			GameObject copy = new GameObject(from.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = from.transform.localScale;
			// Components are shallow copies that share their reference fields, and child objects
			// are left out; Unity clones the whole hierarchy.
			foreach (Component component in from.components) {
				if (component is Transform)
					continue;
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy as T;
		}

		public static void Destroy(Object obj)
		{
			// Only a GameObject can go here: a component throws InvalidCastException, where
			// Unity's Destroy removes just that component.
			Engine.destroyed.Add((GameObject)obj);
		}

		// The components of type T on the loaded scene's active objects.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public void SetActive(bool value)
		{
			active = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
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
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Transform parent;

		public void Rotate(Vector3 eulers)
		{
			Vector3 angles = rotation.eulerAngles;
			// % keeps the sign, so a negative turn leaves negative angles; Unity reports
			// eulerAngles from 0 to 360.
			rotation.eulerAngles = new Vector3((angles.x + eulers.x) % 360f, (angles.y + eulers.y) % 360f, (angles.z + eulers.z) % 360f);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	// Holds the euler angles, in degrees, that Transform.Rotate adds to.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute
	{
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 1/60 here; in Unity it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime => 1f / 60f;
	}

	// Kept in memory for the life of the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string GetString(string key) => prefs.TryGetValue(key, out object value) ? (string)value : "";
		public static void SetString(string key, string value) => prefs[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object value) ? (int)value : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		// The host sets it for the frame in which the button goes down.
		public static bool mouseButtonDown;

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
	}

	// One screen unit is one world unit.
	public class Camera : Component
	{
		public static Camera main { get; } = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	// A circle of radius times the object's x scale around the object's position.
	public class Collider2D : Component
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		// With a zero direction: the first live collider that holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>()) {
				Vector3 center = collider.transform.position;
				float radius = collider.radius * collider.transform.localScale.x;
				float dx = origin.x - center.x, dy = origin.y - center.y;
				if (dx * dx + dy * dy <= radius * radius)
					return new RaycastHit2D { collider = collider };
			}
			return new RaycastHit2D();
		}
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class AudioSource : Component
	{
		public int timesPlayed { get; private set; }

		public void Play()
		{
			timesPlayed++;
			Debug.Log("Sound: " + name);
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<System.Action> listeners = new List<System.Action>();

			public void AddListener(System.Action call) => listeners.Add(call);

			// The click that the host gives.
			public void Invoke()
			{
				foreach (System.Action call in listeners)
					call();
			}
		}
	}

	public class Text : Component
	{
		public string text = "";
		public Color color = new Color(0.196f, 0.196f, 0.196f, 1f);
	}

	public class Image : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Ends every object of the loaded scene and builds the one the host registered at that index.
		public static void LoadScene(int sceneBuildIndex)
		{
			// The swap happens at once here; Unity finishes a LoadScene in the next frame.
			Engine.objects = new List<GameObject>();
			Engine.scenes[sceneBuildIndex]();
		}
	}
}
