// Stand-in for the Unity engine (UnityEngine): only the members the game calls, doing their work in
// plain .NET, plus EngineHost, the small entry through which a host loads a scene built in code,
// moves game time on and quits.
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

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return EngineHost.objects.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
		}

		/// <summary>
		/// Clones a GameObject with its children and components; references inside the clone point at
		/// the clone.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = ((GameObject)original).Clone(map);
			foreach (Object o in map.Values)
			{
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object copy;
						if (f.GetValue(o) is Object v && map.TryGetValue(v, out copy))
						{
							f.SetValue(o, copy);
						}
					}
				}
			}
			foreach (Component c in map.Values.OfType<Component>())
			{
				EngineHost.Begin(c);
			}
			return clone;
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		protected bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			EngineHost.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public bool activeSelf { get { return active; } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this, name = name };
			components.Add(c);
			EngineHost.Begin(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			if (active != value && !EngineHost.loading)
			{
				Debug.Log("[" + name + "] " + (value ? "shown" : "hidden"));
			}
			active = value;
		}

		internal GameObject Clone(Dictionary<Object, Object> map)
		{
			GameObject go = (GameObject)Copy();
			map[this] = go;
			go.components = components.Select(c => (Component)(map[c] = c.Copy())).ToList();
			go.transform.children = transform.children.Select(t => t.gameObject.Clone(map).transform).ToList();
			EngineHost.objects.Add(go);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Calls the method of that name, whatever its access, after time seconds of game time.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			EngineHost.At(time, () => m.Invoke(this, null));
		}

		/// <summary>
		/// Runs the routine up to its first yield now, and on after each WaitForSeconds.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				EngineHost.At(wait == null ? 0 : wait.seconds, () => StartCoroutine(routine));
			}
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		protected Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public void SetParent(Transform p)
		{
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = p;
			p.children.Add(this);
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Debug.Log("[" + name + "] plays");
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// The maximum is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork,
	}

	public static class Application
	{
		/// <summary>
		/// The device's network state; a host or test may set it.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CookGame");
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/NAME.* beside the built game.
		/// </summary>
		public static T Load<T>(string path) where T : TextAsset, new()
		{
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			return file == null ? null : new T { name = path, text = File.ReadAllText(file) };
		}
	}

	/// <summary>
	/// Kept in a file under persistentDataPath across runs.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> prefs;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		private static Dictionary<string, int> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Prefs.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	/// <summary>
	/// The platform's achievement service: each report is printed and kept in Reported.
	/// </summary>
	public static class Social
	{
		public static readonly List<string> Reported = new List<string>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Reported.Add(achievementID + " " + progress);
			Debug.Log("[Social] " + achievementID + " " + progress + "%");
			callback(true);
		}
	}

	/// <summary>
	/// The host's entry: loads a scene built in code, moves game time on and quits. As in Unity,
	/// every field is set before any Awake, all Awakes run before any Start, and a component added
	/// later gets Awake at once and Start before the next frame.
	/// </summary>
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		private static readonly List<Component> awaking = new List<Component>();
		private static readonly List<Component> starting = new List<Component>();
		private static readonly List<KeyValuePair<double, Action>> timed = new List<KeyValuePair<double, Action>>();

		/// <summary>
		/// Game time in seconds since the scene was loaded.
		/// </summary>
		private static double time;

		public static void LoadScene(Action build)
		{
			loading = true;
			build();
			loading = false;
			foreach (Component c in awaking)
			{
				Call(c, "Awake");
			}
			awaking.Clear();
			Frame();
		}

		/// <summary>
		/// Takes a GameObject and its children out of the scene: a prefab that is only cloned.
		/// </summary>
		public static void Asset(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform t in go.transform.children)
			{
				Asset(t.gameObject);
			}
		}

		/// <summary>
		/// Runs the due Invokes and coroutines in time order, then a frame.
		/// </summary>
		public static void Advance(double seconds)
		{
			double end = time + seconds;
			while (timed.Count > 0 && timed[0].Key <= end)
			{
				Action act = timed[0].Value;
				time = timed[0].Key;
				timed.RemoveAt(0);
				act();
				Frame();
			}
			time = end;
			Frame();
		}

		public static void Quit()
		{
			Object[] all = Object.FindObjectsOfType(typeof(MonoBehaviour));
			foreach (Component c in all)
			{
				Call(c, "OnApplicationPause", true);
			}
			foreach (Component c in all)
			{
				Call(c, "OnApplicationQuit");
			}
			foreach (Component c in all)
			{
				Call(c, "OnDestroy");
			}
		}

		internal static void Begin(Component c)
		{
			if (!(c is MonoBehaviour))
			{
				return;
			}
			if (loading)
			{
				awaking.Add(c);
			}
			else
			{
				Call(c, "Awake");
			}
			starting.Add(c);
		}

		internal static void At(double delay, Action act)
		{
			double due = time + delay;
			int i = timed.FindIndex(t => t.Key > due);
			timed.Insert(i < 0 ? timed.Count : i, new KeyValuePair<double, Action>(due, act));
		}

		private static void Frame()
		{
			for (int i = 0; i < starting.Count; i++)
			{
				Call(starting[i], "Start");
			}
			starting.Clear();
			foreach (Component c in Object.FindObjectsOfType(typeof(MonoBehaviour)))
			{
				Call(c, "Update");
			}
		}

		private static void Call(Component c, string method, params object[] args)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				m.Invoke(c, args.Length == 0 ? null : args);
			}
		}
	}
}
