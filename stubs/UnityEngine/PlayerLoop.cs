// Stand-in for the game engine's player loop, input, GUI, physics and plain values (the engine
// is not here): the host registers scenes as code that builds them, sets one frame's input, runs
// frames and reads the lines that a frame drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float step = 0.02f;
		internal static List<GameObject> scene = new List<GameObject>();
		public static List<string> drawn = new List<string>();
		internal static List<string> names = new List<string>();
		static List<Action> builds = new List<Action>();
		internal static bool building;
		internal static int pending = -1, delay;
		internal static AsyncOperation loading;
		static int frame;
		static List<Routine> routines = new List<Routine>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public int frame;
		}

		public static void AddScene(string name, Action build)
		{
			names.Add(name);
			builds.Add(build);
		}

		// The old scene's objects go; Awake then OnEnable once the whole new scene is built.
		public static void Load(int index)
		{
			scene.ToList().ForEach(Object.Destroy);
			Application.loadedLevel = index;
			building = true;
			builds[index]();
			building = false;
			scene.ToList().ForEach(Enter);
		}

		internal static void Enter(GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
			{
				Call(b, "Awake");
				if (b.enabled)
				{
					Call(b, "OnEnable");
				}
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return scene.ToArray().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b && b.enabled);
		}

		public static void Frame()
		{
			frame++;
			// Each frame advances time by a fixed 0.02 s times timeScale, unlike Unity, which
			// measures real elapsed time.
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			drawn.Clear();
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Live())
			{
				Call(b, "Update");
			}
			foreach (Routine r in routines.ToArray().Where(r => r.frame < frame && (!r.owner || Ready(r.it.Current))))
			{
				if (!r.owner || !r.it.MoveNext())
				{
					routines.Remove(r);
				}
			}
			// OnGUI runs once per frame, drawing and taking the click in the same call, whereas
			// Unity calls it several times a frame, once for each GUI event.
			foreach (MonoBehaviour b in Live())
			{
				GUI.matrix = Matrix4x4.TRS(new Vector3(), Quaternion.identity, new Vector3(1, 1, 1));
				Call(b, "OnGUI");
			}
			Input.click = null;
			Input.used = false;
			Input.key = KeyCode.None;
			if (pending >= 0 && delay-- == 0)
			{
				Load(pending);
				pending = -1;
				loading.isDone = true;
			}
		}

		internal static void Start(MonoBehaviour owner, IEnumerator it)
		{
			if (it.MoveNext())
			{
				routines.Add(new Routine { owner = owner, it = it, frame = frame });
			}
		}

		static bool Ready(object current)
		{
			WaitForSeconds wait = current as WaitForSeconds;
			AsyncOperation op = current as AsyncOperation;
			return wait != null ? Time.time >= wait.until : op == null || op.isDone;
		}

		// Calls the method of that name, of any access, declared on the component's class or a base.
		internal static bool Call(Component c, string method)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
					return true;
				}
			}
			return false;
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		// Happens at the end of the frame.
		public static void LoadLevel(int index)
		{
			PlayerLoop.pending = index;
			PlayerLoop.delay = 0;
			PlayerLoop.loading = new AsyncOperation();
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(PlayerLoop.names.IndexOf(name));
		}

		// Happens at the end of the next frame.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			PlayerLoop.delay = 1;
			return PlayerLoop.loading;
		}

		// The store and the browser are hosts: the address is printed.
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal float until;

		public WaitForSeconds(float seconds)
		{
			until = Time.time + seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time, deltaTime;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static Vector3? click;
		internal static bool used;
		internal static KeyCode key;

		public static void Click(float x, float y)
		{
			click = new Vector3(x, y, 0);
		}

		public static void Key(KeyCode k)
		{
			key = k;
		}

		public static int touchCount { get { return click == null ? 0 : 1; } }

		public static bool GetMouseButtonUp(int button)
		{
			// The button argument is ignored, so any click counts.
			return click != null;
		}

		public static bool GetKeyDown(KeyCode k)
		{
			return key == k;
		}

		public static bool GetKeyUp(KeyCode k)
		{
			// True in the same frame as GetKeyDown, whereas in Unity the release comes in a later
			// frame.
			return key == k;
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static GUISkin skin;

		static void Draw(string kind, string what, Rect r)
		{
			PlayerLoop.drawn.Add(kind + " " + what + " at " + (r.x * matrix.s.x + matrix.t.x) + "," + (r.y * matrix.s.y + matrix.t.y) + " " + r.width * matrix.s.x + "x" + r.height * matrix.s.y);
		}

		public static void DrawTexture(Rect r, Texture2D texture)
		{
			Draw("texture", texture ? texture.name : "none", r);
		}

		public static void Label(Rect r, string text, GUIStyle style)
		{
			Draw("label", "\"" + text.Replace("\n", "\\n") + "\"", r);
		}

		// True for the frame's click, mapped back through the matrix, inside the rect; one button takes it.
		public static bool Button(Rect r, string text, GUIStyle style)
		{
			Draw("button", style.name, r);
			if (Input.click == null || Input.used)
			{
				return false;
			}
			float x = (Input.click.Value.x - matrix.t.x) / matrix.s.x, y = (Input.click.Value.y - matrix.t.y) / matrix.s.y;
			return Input.used = x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// The nearest Collider's ground plane that the ray meets within the distance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				float d = (c.transform.position.y - origin.y) / direction.y;
				if (d >= 0 && d <= distance)
				{
					distance = d;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
	}

	public struct Quaternion
	{
		internal Vector3 euler;
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	// Translation and scale: the GUI keeps its scale.
	public struct Matrix4x4
	{
		internal Vector3 t, s;

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4 { t = position, s = scale };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 800, sleepTimeout;
		public static ScreenOrientation orientation;
		public static bool lockCursor;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static string GetString(string key)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is string ? (string)v : "";
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}
}
