// Stand-in for the Unity engine: only the members that the game's scripts, its start and the example
// call. A host sets the touches, typed text, delta time and screen size, and reads back what GUI drew.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Unity destroys at the end of the frame and also accepts components. This stub removes a
		/// GameObject from the list at once and ignores any other object.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject.all.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject>();
		List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) if (component is T) return (T)component;
			return null;
		}
		public static GameObject Find(string name) {
			return all.Find(go => go.name == name);
		}
		/// <summary>
		/// Unity's SendMessage logs an error by default when no component has the method. This stub
		/// skips silently and only finds methods without parameters.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				if (method != null) method.Invoke(component, null);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}
	public class Transform : Component { public Vector3 position; }
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }
	public class Sprite : Object { }
	public class SpriteRenderer : Behaviour { public Sprite sprite; }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public bool Contains(Vector2 point) {
			return Math.Abs(point.x - transform.position.x) <= size.x / 2 && Math.Abs(point.y - transform.position.y) <= size.y / 2;
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	/// <summary>Orthographic: orthographicSize world units from the centre to the top of the screen.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		/// <summary>
		/// Finds the object named "Main Camera" and throws if there is none, whereas Unity picks
		/// the camera tagged MainCamera and gives null.
		/// </summary>
		public static Camera main { get { return GameObject.Find("Main Camera").camera; } }
		float pixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			return new Vector3(transform.position.x + (p.x - Screen.width / 2f) / pixelsPerUnit, transform.position.y + (p.y - Screen.height / 2f) / pixelsPerUnit, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			return new Vector3((p.x - transform.position.x) * pixelsPerUnit + Screen.width / 2f, (p.y - transform.position.y) * pixelsPerUnit + Screen.height / 2f, p.z);
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}
	public static class Physics2D {
		/// <summary>
		/// The direction is ignored: only boxes containing the origin count, and the last such
		/// object in the list wins.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			RaycastHit2D hit = new RaycastHit2D();
			foreach (GameObject go in GameObject.all) {
				BoxCollider2D box = go.GetComponent<BoxCollider2D>();
				if (box != null && box.enabled && box.Contains(origin)) hit.collider = box;
			}
			return hit;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static string inputString = "";
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}
	public static class Time { public static float deltaTime; }
	public static class Screen {
		public static int width = 800;
		public static int height = 1280;
	}
	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application {
		/// <summary>The level that a script asked for; the host loads it.</summary>
		public static string levelToLoad;
		public static void LoadLevel(string name) { levelToLoad = name; }
		public static string persistentDataPath {
			get { return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game")).FullName; }
		}
	}
	public class TextAsset : Object { public string text; }
	public class AudioClip : Object { }
	public static class Resources {
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt")) return new TextAsset { name = path, text = File.ReadAllText(file + ".txt") };
			if (File.Exists(file + ".wav")) return new AudioClip { name = path };
			return null;
		}
	}
	public static class AudioSource {
		public static string lastPlayed;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			lastPlayed = clip.name;
			Console.WriteLine("sound " + clip.name);
		}
	}
	public static class SystemInfo {
		public static string deviceUniqueIdentifier = Environment.MachineName;
		public static string deviceModel = RuntimeInformation.OSArchitecture.ToString();
		public static string deviceType = "Desktop";
		public static string operatingSystem = RuntimeInformation.OSDescription;
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}
	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}
	public enum TextAnchor { MiddleCenter }
	public enum FontStyle { Normal, Bold }
	public class GUISkin : Object { }
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle {
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Immediate-mode GUI: each control is recorded in drawn ("label TEXT", "button TEXT", "field TEXT") with its rect; the host clears it each frame.</summary>
	public static class GUI {
		public static GUISkin skin;
		public static Color color;
		public static List<KeyValuePair<string, Rect>> drawn = new List<KeyValuePair<string, Rect>>();
		public static void Label(Rect position, string text, GUIStyle style) {
			drawn.Add(new KeyValuePair<string, Rect>("label " + text, position));
		}
		/// <summary>
		/// Returns true on the frame a finger goes down inside the rect, whereas Unity's button
		/// reports a click on release.
		/// </summary>
		public static bool Button(Rect position, string text) {
			drawn.Add(new KeyValuePair<string, Rect>("button " + text, position));
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && position.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y))) return true;
			}
			return false;
		}
		/// <summary>
		/// Every field takes all of this frame's Input.inputString, with no focus, and each '\b'
		/// deletes one character.
		/// </summary>
		public static string TextField(Rect position, string text) {
			foreach (char c in Input.inputString) text = c == '\b' ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + c;
			drawn.Add(new KeyValuePair<string, Rect>("field " + text, position));
			return text;
		}
	}
}
