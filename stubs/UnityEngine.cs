// Stand-in for the Unity engine, which can't be had here: only what the scripts, MainGame and the
// example call. The world is static; the host sets Screen and Input and runs GameObject.Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy (Object obj)
		{
			Component component = (Component)obj;
			component.gameObject.components.Remove (component);
		}

		public static T[] FindObjectsOfType<T> () where T : Component
		{
			return GameObject.world.SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> world = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			world.Add (this);
			transform = AddComponent<Transform> ();
		}

		public GameObject gameObject { get { return this; } }

		// A name, or a path of parent and child names such as girl2/Button_3.
		public static GameObject Find (string path)
		{
			return world.FirstOrDefault (g => ("/" + g.Path ()).EndsWith ("/" + path));
		}

		string Path ()
		{
			return transform.parent == null ? name : transform.parent.gameObject.Path () + "/" + name;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Call (component, "Awake", null);
			return component;
		}

		public void SendMessage (string method, object value)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
				Call (script, method, value);
		}

		static void Call (Component component, string method, object value)
		{
			MethodInfo info = component.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke (component, info.GetParameters ().Length == 0 ? null : new [] { value });
		}

		// The host's frame: Start once for each new script, then Update for each script still there.
		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			MonoBehaviour[] scripts = FindObjectsOfType<MonoBehaviour> ();
			foreach (MonoBehaviour script in scripts.Where (s => !s.started)) {
				script.started = true;
				Call (script, "Start", null);
			}
			foreach (MonoBehaviour script in scripts.Where (s => s.gameObject.components.Contains (s)))
				Call (script, "Update", null);
			Input.mouseDown = false;
		}

		// Empties the world before the scene is loaded again.
		public static void Clear ()
		{
			world.Clear ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles, localScale = new Vector3 (1, 1, 1);
		public Transform parent;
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

		public override string ToString ()
		{
			return "(" + x + ", " + y + ", " + z + ")";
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

	public class Camera : Component
	{
		public Rect rect = new Rect (0, 0, 1, 1);

		public static Camera main { get { return FindObjectsOfType<Camera> ().FirstOrDefault (); } }

		// One world unit a pixel, the camera's position at the screen's centre.
		public Vector3 ScreenToWorldPoint (Vector3 point)
		{
			Vector3 at = transform.position;
			return new Vector3 (at.x + point.x - Screen.width / 2f, at.y + point.y - Screen.height / 2f, at.z + point.z);
		}
	}

	public static class Screen
	{
		public static int width = 320, height = 480;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	// The host sets a touch for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown;

		public static bool GetMouseButtonDown (int button)
		{
			return mouseDown;
		}
	}

	public class Collider2D : Component
	{
		public Vector3 size;
	}

	public static class Physics2D
	{
		// The collider under the point with the lowest z, each measured as the camera sees it.
		public static Collider2D OverlapPoint (Vector3 point)
		{
			return Object.FindObjectsOfType<Collider2D> ().Where (c => Covers (c, point)).OrderBy (c => c.transform.position.z).FirstOrDefault ();
		}

		static bool Covers (Collider2D collider, Vector3 point)
		{
			Transform t = collider.transform;
			return Math.Abs (point.x - t.position.x) * 2 < collider.size.x * t.localScale.x * Facing (t.eulerAngles.y)
				&& Math.Abs (point.y - t.position.y) * 2 < collider.size.y * t.localScale.y * Facing (t.eulerAngles.x);
		}

		// How much of a side faces the camera when turned about the other axis: none edge-on.
		static float Facing (float degrees)
		{
			return (float)Math.Round (Math.Abs (Math.Cos (degrees * Math.PI / 180)), 4);
		}
	}

	public class AudioSource : Component
	{
		public int plays;

		public void Play ()
		{
			plays++;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Material
	{
		public Color color;
	}

	public struct Color
	{
		public float a;
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}
}
