// Stand-in for the Unity engine (objects, components, frames, prefs, UI, scenes): only the members
// that the game, the host example and the tests call. There is no Unity on these machines.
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
		public string name;

		/// <summary>
		/// Unity destroys at the end of the frame and also removes single components. This stub
		/// removes a GameObject and its children at once and ignores any other Object.
		/// </summary>
		public static void Destroy (Object obj)
		{
			var go = obj as GameObject;
			if (go == null || !GameObject.live.Remove (go))
				return;
			go.SetActive (false);
			go.transform.SetParent (null);
			foreach (var child in go.transform.children.ToArray ())
				Destroy (child.gameObject);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			((GameObject)obj).kept = true;
		}

		public static T FindObjectOfType<T> () where T : Component
		{
			return GameObject.live.Where (go => go.activeSelf).Select (go => go.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> live = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = new RectTransform { gameObject = this };
			components.Add (transform);
			live.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			if (transform is T t)
				return t;
			var c = new T { gameObject = this };
			components.Add (c);
			if (activeSelf) {
				c.Send ("Awake");
				c.Send ("OnEnable");
			}
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Unity also enables or disables the children's components, but here only this object's
		/// own components get OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			foreach (var c in components.ToArray ()) {
				if (value && !c.awoken)
					c.Send ("Awake");
				c.Send (value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal void Send (string message)
		{
			awoken |= message == "Awake";
			var method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform> ();
		public Transform parent;
		public Vector3 localPosition, localScale;

		/// <summary>
		/// Unlike Unity, parent rotation and scale are ignored here, so world position is the
		/// parent's plus the local offset.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent (Transform newParent)
		{
			var world = position;
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
			position = world;
		}

		public IEnumerator GetEnumerator ()
		{
			return children.GetEnumerator ();
		}

		public Transform Find (string path)
		{
			var found = this;
			foreach (var part in path.Split ('/'))
				found = found?.children.FirstOrDefault (child => child.gameObject.name == part);
			return found;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, sizeDelta;
	}

	public class MonoBehaviour : Component
	{
		bool started;
		List<IEnumerator> coroutines = new List<IEnumerator> ();

		/// <summary>
		/// Unlike Unity, any yielded value, a WaitForSeconds too, resumes at the next PlayFrame,
		/// and no Coroutine is returned.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				coroutines.Add (routine);
		}

		/// <summary>The player loop's frame: Start once, Update, a step of each coroutine.</summary>
		public static void PlayFrame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var behaviours = GameObject.live.Where (go => go.activeSelf).SelectMany (go => go.components).OfType<MonoBehaviour> ().ToArray ();
			foreach (var b in behaviours) {
				if (!b.started) {
					b.started = true;
					b.Send ("Start");
				}
				b.Send ("Update");
			}
			foreach (var b in behaviours)
				b.coroutines.RemoveAll (routine => !routine.MoveNext ());
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Screen
	{
		/// <summary>
		/// This is a fixed height in this stub, whereas Unity reports the real screen's.
		/// </summary>
		public static int height = 1136;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Application
	{
		public static string productName = "Skin Shop";

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL: " + url);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> prefs = new Dictionary<string, int> ();

		static PlayerPrefs ()
		{
			if (File.Exists ("PlayerPrefs.txt"))
				prefs = File.ReadAllLines ("PlayerPrefs.txt").Select (line => line.Split ('\t')).ToDictionary (kv => kv [0], kv => int.Parse (kv [1]));
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save ();
		}

		public static bool HasKey (string key)
		{
			return prefs.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return prefs.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value)
		{
			prefs [key] = value;
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
		}

		public static void Save ()
		{
			File.WriteAllLines ("PlayerPrefs.txt", prefs.Select (kv => kv.Key + "\t" + kv.Value));
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The path is ignored, and a new empty object of the type comes back, not Unity's built-in
		/// asset.
		/// </summary>
		public static Object GetBuiltinResource (Type type, string path)
		{
			return (Object)Activator.CreateInstance (type);
		}
	}

	public class Font : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public enum HorizontalWrapMode { Overflow = 1 }

	public enum VerticalWrapMode { Overflow = 1 }

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static readonly Color white = new Color (1, 1, 1), red = new Color (1, 0, 0), black = new Color (0, 0, 0);

		public static Color Lerp (Color a, Color b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString () { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c) { return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf
	{
		public static float PingPong (float t, float length)
		{
			var r = t - MathF.Floor (t / (2 * length)) * 2 * length;
			return length - Math.Abs (r - length);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The host builds what that scene holds: there are no scene files.</summary>
		public static Action<int> buildScene;

		/// <summary>
		/// Unlike Unity, which finishes the load in the next frame, this destroys the old objects
		/// and builds the new scene before it returns.
		/// </summary>
		public static void LoadScene (int sceneBuildIndex)
		{
			foreach (var go in GameObject.live.Where (go => !go.kept && go.transform.parent == null).ToArray ())
				Object.Destroy (go);
			buildScene (sceneBuildIndex);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		event UnityAction calls;

		public void AddListener (UnityAction call) { calls += call; }

		public void Invoke () { calls?.Invoke (); }
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}

	public class Text : MonoBehaviour
	{
		public string text;
		public Font font;
		public int fontSize;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;
		public Color color;
	}
}
