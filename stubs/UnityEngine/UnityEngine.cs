// A plain stand-in of the Unity engine, not the engine itself: only the members the project, its
// example and its tests call, each doing the plain thing. Engine.Frame plays the engine's frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Destroy here takes only GameObjects and takes effect at once; Unity accepts any Object
		/// and destroys it after the current frame's Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = (GameObject)obj;
			go.SetActive(false);
			foreach (Component c in go.components.Where(c => c.awake)) c.Send("OnDestroy");
			Engine.objects.Remove(go);
		}
	}

	public class GameObject : Object
	{
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeSelf) component.Wake();
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Activation wakes each component once, then enables it; a callback that changes the state stops the rest.</summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			foreach (Component c in components.ToArray())
			{
				if (activeSelf != value) return;
				if (value) c.Wake(); else c.Send("OnDisable");
			}
		}

		/// <summary>Calls the named method, private ones too, on every component that has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A method that no component has is ignored silently here; Unity's SendMessage logs an
			// error by default when nothing receives it.
			foreach (Component c in components.ToArray()) c.Send(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awake, started;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal void Wake()
		{
			if (!awake) { awake = true; Send("Awake"); }
			if (gameObject.activeSelf) Send("OnEnable");
		}

		internal void Send(string message, object value = null)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(routine);
		}
	}

	/// <summary>Plays the engine's part: the scene's objects, their frames and their coroutines.</summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<float, IEnumerator>> routines = new List<KeyValuePair<float, IEnumerator>>();

		/// <summary>One frame: Start before a component's first Update, Update, due coroutines, LateUpdate.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (Component c in Live())
			{
				if (!c.started) { c.started = true; c.Send("Start"); }
				c.Send("Update");
			}
			foreach (var routine in routines.FindAll(r => r.Key <= Time.time))
			{
				routines.Remove(routine);
				Run(routine.Value);
			}
			foreach (Component c in Live()) c.Send("LateUpdate");
		}

		/// <summary>Clears the scene and the engine's state, as loading a new scene would.</summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			Camera.main = null;
			Time.time = 0;
			Input.mouseButtons = new bool[3];
			Input.touchCount = 0;
		}

		static IEnumerable<Component> Live()
		{
			foreach (Component c in objects.SelectMany(o => o.components).ToArray())
				if (c.gameObject.activeSelf) yield return c;
		}

		internal static void Run(IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// A routine that yields anything other than WaitForSeconds is due at the current time,
			// so one started during Update runs its next step in that same frame; Unity waits for
			// the next frame.
			routines.Add(new KeyValuePair<float, IEnumerator>(Time.time + (wait == null ? 0 : wait.seconds), routine));
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;
		/// <summary>
		/// The parent is only stored here: moving or scaling a parent moves no child, and position
		/// stays a world value, unlike Unity, where children follow their parent.
		/// </summary>
		public Transform parent;

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			return new Vector3((p.x - position.x) / localScale.x, (p.y - position.y) / localScale.y, (p.z - position.z) / localScale.z);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 one = new Vector3(1, 1, 1), zero = new Vector3(0, 0, 0);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color white = new Color(1, 1, 1);
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp(Color from, Color to, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
		public override string ToString() { return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Clamp01(float t) { return t < 0 ? 0 : t > 1 ? 1 : t; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static float value { get { return (float)random.NextDouble(); } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Screen
	{
		public static int width = 640, height = 960;
	}

	public static class Input
	{
		public static bool[] mouseButtons = new bool[3];
		public static int touchCount;
		public static Vector3 mousePosition;
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }
	}

	/// <summary>An orthographic camera looking along z from its transform's position.</summary>
	public class Camera : Behaviour
	{
		public static Camera main;
		public float orthographicSize = 5;

		/// <summary>
		/// Here the first camera built becomes main; Unity's Camera.main is the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public Camera() { if (main == null) main = this; }

		float unit { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public bool enableEmission = true;
		public int particleCount;
		public void Clear() { particleCount = 0; }
		public void Play() { isPlaying = true; }
		public void Emit(int count) { particleCount += count; }
	}

	public enum FilterMode { Point, Bilinear }

	public class Texture : Object { public FilterMode filterMode = FilterMode.Bilinear; }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component { public Material material = new Material(); }

	public class Font : Object
	{
		public int fontSize;
		public Material material;
	}

	public class TextMesh : Component
	{
		public Font font;
		public float characterSize = 1;
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.json beside the program.</summary>
		public static Object Load(string path)
		{
			// A missing file throws here, while Unity's Resources.Load returns null.
			return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")));
		}
	}

	/// <summary>In memory, one value per key; a value of another type reads as the type's default.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		static T Get<T>(string key, T fallback)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : fallback;
		}
	}
}
