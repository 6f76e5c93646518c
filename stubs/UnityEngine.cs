// A plain stand-in for the Unity engine, which is not rebuilt here: only what the scripts in src/
// call, plus a Scene that lets a host (the example, the tests) build objects and step frames.
// No physics, rendering or scene loading: forces are summed, and loads, URLs and quits are recorded.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Exists () { return !destroyed; }

		public static implicit operator bool (Object o) { return o != null && o.Exists (); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component clone = (Component) c.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Scene.Add (copy);
			return original is GameObject ? copy : copy.GetComponent (original.GetType ());
		}

		/// <summary>
		/// Destroy takes effect at once here, so the object tests false straight away; Unity delays
		/// the destruction until after the current Update loop.
		/// </summary>
		public static void Destroy (Object obj) { obj.destroyed = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool started;
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T) GetComponent (typeof (T)); }

		internal Component GetComponent (Type type) { return components.Find (c => type.IsInstanceOfType (c)); }

		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToArray ()) {
				MethodInfo m = c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// This also sends to an inactive GameObject and stays silent when no component has
				// the method; Unity sends no messages to inactive objects and by default logs an
				// error when nothing receives one.
				if (m != null && c is MonoBehaviour)
					m.Invoke (c, m.GetParameters ().Length == 0 ? null : new object[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }

		internal override bool Exists () { return !destroyed && gameObject; }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	/// <summary>
	/// enabled starts false here, while a Unity Renderer starts enabled.
	/// </summary>
	public class Renderer : Component { public bool enabled; }

	public class Rigidbody2D : Component
	{
		public Vector3 force;
		public float torque;

		public void AddForce (Vector3 f) { force = force + f; }
		public void AddTorque (float t) { torque += t; }
	}

	public class Collision2D
	{
		public Transform transform;
		public Collision2D (GameObject other) { transform = other.transform; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3 (v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion { }

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public enum KeyCode { None, Escape }

	public static class Time { public static float deltaTime; }

	public static class Input
	{
		public static KeyCode pressed; // set by the host for one frame
		public static bool GetKeyDown (KeyCode key) { return key != KeyCode.None && key == pressed; }
		public static bool GetKeyDown (string name) { return pressed != KeyCode.None && pressed.ToString ().ToLower () == name; }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static List<string> requests = new List<string> ();
		public static void LoadLevel (string name) { requests.Add ("LoadLevel " + name); }
		public static void LoadLevel (int index) { requests.Add ("LoadLevel " + index); }
		public static void OpenURL (string url) { requests.Add ("OpenURL " + url); }
		public static void Quit () { requests.Add ("Quit"); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static bool HasKey (string key) { return ints.ContainsKey (key); }
		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Screen { public static int width, height; }

	public static class GUI
	{
		public static Vector3? click; // set by the host for one frame

		public static bool Button (Rect r, string text)
		{
			return click.HasValue && click.Value.x >= r.x && click.Value.x < r.x + r.width && click.Value.y >= r.y && click.Value.y < r.y + r.height;
		}
	}

	public static class Mathf
	{
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static int RoundToInt (float f) { return (int) Math.Round (f, MidpointRounding.ToEven); }
	}

	public static class Debug { public static void Log (object message) { Console.WriteLine (message); } }

	// The host's side: the scene's live objects and one frame step.
	public static class Scene
	{
		public static List<GameObject> objects = new List<GameObject> ();

		public static GameObject Add (GameObject go) { objects.Add (go); return go; }

		public static void Step ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (go && go.activeSelf && !go.started) {
					go.started = true;
					go.SendMessage ("Start");
				}
			// OnGUI runs once per Step, after every Update; Unity can call OnGUI several times a
			// frame, once for each GUI event.
			foreach (string message in new[] { "Update", "OnGUI" })
				foreach (GameObject go in objects.ToArray ())
					if (go && go.activeSelf) go.SendMessage (message);
			objects.RemoveAll (go => !go);
			Input.pressed = KeyCode.None;
			GUI.click = null;
		}

		public static void Clear ()
		{
			objects.Clear ();
			PlayerPrefs.DeleteAll ();
			Application.requests.Clear ();
			Input.pressed = KeyCode.None;
			GUI.click = null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
}
