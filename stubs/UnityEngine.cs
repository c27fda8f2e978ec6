// Stand-in for the Unity 4 API (UnityEngine), not Unity: only what the game's scripts call, in a plain form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy (Object obj, float t = 0)
		{
			Engine.destroys [(GameObject)obj] = Engine.time + t;
		}

		// copies the tag, the transform and every component with its public fields, as Unity copies serialized fields
		public static Object Instantiate (Object original)
		{
			GameObject source = (GameObject)original, copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			// Children are not cloned, and fields that point into the original keep pointing
			// there, where Unity clones the hierarchy and redirects such references to the copy.
			copy.components.Clear ();
			foreach (Component part in source.components) {
				Component clone = copy.Add ((Component)Activator.CreateInstance (part.GetType ()));
				foreach (FieldInfo field in part.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
					field.SetValue (clone, field.GetValue (part));
			}
			return copy;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate (original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new ();

		public GameObject (string name)
		{
			this.name = name;
			Add (new Transform ());
			Engine.scene.Add (this);
		}

		public Transform transform { get { return GetComponent<Transform> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public Component GetComponent (Type type) { return components.Find (type.IsInstanceOfType); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }

		public Component AddComponent (Type type) { return Add ((Component)Activator.CreateInstance (type)); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		internal Component Add (Component part)
		{
			part.gameObject = this;
			components.Add (part);
			return part;
		}

		public static GameObject Find (string name) { return Engine.scene.Find (o => o.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.scene.Find (o => o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.scene.FindAll (o => o.tag == tag).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (new Engine.Routine (this, routine));
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			StartCoroutine (Repeat (methodName, time, repeatRate));
		}

		IEnumerator Repeat (string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds (time);
			while (true) {
				Engine.Send (this, methodName);
				yield return new WaitForSeconds (repeatRate);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		List<Transform> children = new ();
		/// <summary>
		/// Setting parent only adds this transform to the new parent's children; the old parent
		/// keeps it and there is no getter, unlike Unity.
		/// </summary>
		public Transform parent { set { value.children.Add (this); } }

		// turns the position (and the children's) by angle degrees about the axis through point
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			// Only positions turn here; Unity's RotateAround also turns the rotation.
			double radians = angle * Math.PI / 180;
			float cos = (float)Math.Cos (radians), sin = (float)Math.Sin (radians);
			Vector3 v = position + -point;
			Vector3 cross = new Vector3 (axis.y * v.z - axis.z * v.y, axis.z * v.x - axis.x * v.z, axis.x * v.y - axis.y * v.x);
			float dot = axis.x * v.x + axis.y * v.y + axis.z * v.z;
			position = point + v * cos + cross * sin + axis * (dot * (1 - cos));
			foreach (Transform child in children)
				child.RotateAround (point, axis, angle);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true once set, since nothing here stops the source or ends its clip.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new ();
		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { return bools.GetValueOrDefault (name); }
	}

	public class Renderer : Component
	{
		Material instance;
		// like Unity, each renderer gets its own copy of the material
		public Material material { get { return instance ?? (instance = new Material ()); } }
	}

	public class Material
	{
		public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public struct Color
	{
		public float r, g, b, a;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 back { get { return new Vector3 (0, 0, -1); } }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
	}

	public static class Mathf
	{
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0, 1); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();
		public static float value { get { return (float)generator.NextDouble (); } }
		public static int Range (int min, int max) { return generator.Next (min, max); }
		public static float Range (float min, float max) { return min + value * (max - min); }
	}

	public static class Time
	{
		/// <summary>
		/// Always the fixed step, in Update as in FixedUpdate; Unity's Update gets the varying
		/// frame time.
		/// </summary>
		public static float deltaTime { get { return Engine.step; } }
	}

	public static class Input
	{
		public static bool GetKey (string name) { return Engine.held.Contains (name); }
		public static bool GetKeyUp (string name) { return Engine.released.Contains (name); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel (string name) { Engine.nextLevel = name; }
		public static void Quit () { Engine.quit = true; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored: unlike Unity, adding the script does not add the required
		/// component.
		/// </summary>
		public RequireComponent (Type type) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
	}
}
