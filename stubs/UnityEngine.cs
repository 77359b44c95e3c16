// Stand-in for the Unity engine (UnityEngine): the members that the game's scripts call, and the
// state a host needs to run them as Unity does. Not a rebuild of the engine: nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate (Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			return copy;
		}

		// Textures and sprites hold no memory outside .NET here: the garbage collector frees them.
		public static void Destroy (Object obj)
		{
		}

		public static void DestroyImmediate (Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.SetActive (false);
			gameObject.transform.parent = null;
		}

		// Calls a script's method by name, private ones too; its exception is logged, as in Unity.
		internal static void call (object target, string methodName)
		{
			MethodInfo method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null) {
				return;
			}
			try {
				method.Invoke (target, null);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}
	}

	public class GameObject : Object
	{
		private List<Component> components = new List<Component> ();
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
		}

		public void SetActive (bool value)
		{
			bool enabling = value && !activeSelf;
			activeSelf = value;
			if (enabling) {
				SendMessage ("OnEnable");
			}
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component component in components) {
				if (component is T) {
					return component as T;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName)
		{
			foreach (Component component in components.ToArray ()) {
				call (component, methodName);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Time.pending.Add (new Time.Call { at = Time.time + time, target = this, methodName = methodName });
		}
	}

	// The host's clock: what a script invokes waits until the host moves the clock past it.
	public static class Time
	{
		internal class Call
		{
			public float at;
			public object target;
			public string methodName;
		}

		public static float time = 0;
		internal static List<Call> pending = new List<Call> ();

		// Moves the clock on and runs, in order, what falls due meanwhile.
		public static void Advance (float seconds)
		{
			float end = time + seconds;
			Call next;
			while ((next = pending.Find (c => c.at <= end)) != null) {
				foreach (Call c in pending) {
					if (c.at < next.at) {
						next = c;
					}
				}
				pending.Remove (next);
				time = next.at;
				Object.call (next.target, next.methodName);
			}
			time = end;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public List<Transform> children = new List<Transform> ();
		private Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
			}
		}
	}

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

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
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

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Mathf
	{
		public static float Abs (float f)
		{
			return Math.Abs (f);
		}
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
		public static string loadedLevelName = string.Empty;
		public static string persistentDataPath = Path.Combine (Path.GetTempPath (), "persistent");

		// Records the level for the host to build; the old scene goes, and with it what its scripts invoked.
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			Time.pending.Clear ();
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static bool HasKey (string key)
		{
			return prefs.ContainsKey (key);
		}

		public static string GetString (string key)
		{
			return HasKey (key) ? (string)prefs[key] : string.Empty;
		}

		public static void SetString (string key, string value)
		{
			prefs[key] = value;
		}

		public static int GetInt (string key)
		{
			return HasKey (key) ? (int)prefs[key] : 0;
		}

		public static void SetInt (string key, int value)
		{
			prefs[key] = value;
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	// What the player does this frame: the host sets it, and clears it once the frame is over.
	public static class Input
	{
		public static KeyCode keyDown = KeyCode.None;
		public static bool mouseDown = false;
		public static bool mouseUp = false;
		public static Vector3 mousePosition;

		public static bool GetKeyDown (KeyCode key)
		{
			return keyDown == key;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && mouseUp;
		}
	}

	public static class Screen
	{
		public static int width = 160;
		public static int height = 120;
	}

	public static class QualitySettings
	{
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

		public static int GetQualityLevel ()
		{
			return 0;
		}
	}

	// The sign-in and leaderboard stand-in: signing in always succeeds, a reported score is kept.
	public static class Social
	{
		public class LocalUser
		{
			public bool authenticated;
			public string userName = "Player";

			public void Authenticate (Action<bool> callback)
			{
				authenticated = true;
				callback (true);
			}
		}

		public static LocalUser localUser = new LocalUser ();
		public static long reportedScore = 0;

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			reportedScore = score;
			callback (true);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource
	{
		public AudioClip clip;
		public float volume;
		public bool loop;
	}

	public class Camera : Behaviour
	{
	}

	public class CircleCollider2D : Behaviour
	{
	}
}
