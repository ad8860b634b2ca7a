// Stand-in for the game engine's objects and components (the engine is not here): only the
// members that the game's scripts call, each doing its plain work.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Destroy takes effect at once here: the object leaves the scene and its components test false
	/// straight away. Unity instead defers the actual destruction until after the current frame's
	/// Update loop.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g != null)
			{
				PlayerLoop.scene.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
			}
		}

		// Puts a copy of a prefab, with copies of its components, into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name) { tag = from.tag };
			copy.components.Clear();
			// Each component is a shallow MemberwiseClone, so an array field is one array shared
			// with the prefab, whereas Unity gives the clone its own copies of serialized fields.
			from.components.ForEach(c => c.Copy(copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!PlayerLoop.building)
			{
				PlayerLoop.Enter(copy);
			}
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return PlayerLoop.scene.ToArray().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			PlayerLoop.scene.Add(this);
		}

		// A prefab is kept out of the scene until Instantiate copies it in.
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			PlayerLoop.scene.Remove(g);
			return g;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return PlayerLoop.scene.FirstOrDefault(g => g.tag == tag);
		}

		public static GameObject Find(string name)
		{
			return PlayerLoop.scene.FirstOrDefault(g => g.name == name);
		}

		public void SendMessage(string method)
		{
			if (!components.ToArray().Aggregate(false, (found, c) => PlayerLoop.Call(c, method) | found))
			{
				Debug.Log("SendMessage " + method + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string method)
		{
			gameObject.SendMessage(method);
		}

		internal void Copy(GameObject to)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = to;
			to.components.Add(c);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(System.Collections.IEnumerator routine)
		{
			PlayerLoop.Start(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		// Degrees, applied about z, then x, then y.
		public Vector3 eulerAngles;

		public Quaternion rotation
		{
			get { return new Quaternion { euler = eulerAngles }; }
			set { eulerAngles = value.euler; }
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			Turn(ref d.x, ref d.y, eulerAngles.z);
			Turn(ref d.y, ref d.z, eulerAngles.x);
			Turn(ref d.z, ref d.x, eulerAngles.y);
			return d;
		}

		static void Turn(ref float a, ref float b, float degrees)
		{
			double r = degrees * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
			float a0 = a;
			a = (float)(a * cos - b * sin);
			b = (float)(a0 * sin + b * cos);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g ? g.GetComponent<Camera>() : null;
			}
		}
	}

	// Stands for flat ground at its object's height.
	public class Collider : Component
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Prints the clip's name instead of playing it, as Unity does.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("PlayOneShot " + clip.name);
		}
	}

	public class AudioClip : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public class GUIStyle
	{
		public string name;
		public GUIStyleState normal, active, focused;
	}

	public class GUIStyleState
	{
	}

	public class HideInInspector : Attribute
	{
	}
}
