// Stand-in for Unity's static services (UnityEngine): Time, Screen, Debug, Application, PlayerPrefs, Resources, Input, GUI, Physics and Gizmos.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float frameTime, frameDelta, fixedTime, levelLoadTime, realTime;
		internal static bool inFixedStep;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// This is a fixed 1/60 s whatever the frame took, unlike Unity, where it is the real
		/// length of the last frame.
		/// </summary>
		public static float unscaledDeltaTime { get { return 1f / 60f; } }
		/// <summary>Scaled game time; inside FixedUpdate, the fixed step's time.</summary>
		public static float time { get { return inFixedStep ? fixedTime : frameTime; } }
		/// <summary>The frame's scaled time; inside FixedUpdate, the fixed step.</summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float timeSinceLevelLoad { get { return frameTime - levelLoadTime; } }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Console.WriteLine("Error: " + message); }
		public static void LogException (Exception e) { Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace); }
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>Saved data: ~/.local/share/busrace, or the folder the environment variable BUSRACE_DATA names.</summary>
		public static string persistentDataPath
		{
			get {
				string path = Environment.GetEnvironmentVariable("BUSRACE_DATA");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "busrace");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The level loads when the current frame ends.</summary>
		public static void LoadLevel (string name) { Engine.pendingLevel = name; }

		public static void Quit () { EngineHost.QuitRequested = true; }
	}

	/// <summary>Int and string values in a key=value text file in persistentDataPath, read at first use and written on change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get {
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
					}
				}
				return values;
			}
		}

		static void Write () { File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value)); }

		public static int GetInt (string key, int defaultValue = 0)
		{
			string s;
			int v;
			return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value) { SetString(key, value.ToString()); }

		public static string GetString (string key, string defaultValue = "")
		{
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}

		public static void SetString (string key, string value)
		{
			Values[key] = value;
			// Every set writes the file at once here, while Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			Write();
		}
	}

	public static class Resources
	{
		/// <summary>The text file at Resources/path (any extension) next to the program, or null.</summary>
		public static Object Load (string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			// Only text files become assets in this stub; Unity loads any asset type at the path.
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	public static class Input
	{
		internal static Touch[] frameTouches = new Touch[0];
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static Touch[] touches { get { return frameTouches; } }
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// This is true only in the frame the host records the key, the same as GetKeyDown, unlike
		/// Unity, where GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey (KeyCode key) { return down.Contains(key); }

		internal static void EndFrame ()
		{
			down.Clear();
			frameTouches = new Touch[0];
		}
	}

	public static class GUI
	{
		internal static readonly List<KeyValuePair<Rect, string>> drawn = new List<KeyValuePair<Rect, string>>();
		internal static List<KeyValuePair<Rect, string>> lastDrawn = new List<KeyValuePair<Rect, string>>();
		internal static Vector2? click;

		internal static void BeginFrame () { drawn.Clear(); }

		internal static void EndFrame ()
		{
			lastDrawn = drawn.ToList();
			click = null;
		}

		/// <summary>Draws the button; true for the first button drawn under the host's click, which it uses up.</summary>
		public static bool Button (Rect rect, string text)
		{
			drawn.Add(new KeyValuePair<Rect, string>(rect, "[" + text + "]"));
			if (!click.HasValue || !rect.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static void Label (Rect rect, string text) { drawn.Add(new KeyValuePair<Rect, string>(rect, text)); }
	}

	/// <summary>Plain stand-in physics: axis-aligned boxes, overlap messages after each fixed step, and ray casts.</summary>
	public static class Physics
	{
		static HashSet<Tuple<Rigidbody, Collider>> touching = new HashSet<Tuple<Rigidbody, Collider>>();

		static IEnumerable<BoxCollider> Colliders ()
		{
			return Engine.LiveComponents(typeof(BoxCollider)).Cast<BoxCollider>().Where(c => c.enabled);
		}

		/// <summary>
		/// Boxes are compared axis by axis and ignore the object's rotation, unlike Unity, where a
		/// box collider turns with its transform.
		/// </summary>
		static bool Overlap (BoxCollider a, BoxCollider b, out Vector3 normal)
		{
			normal = Vector3.zero;
			Vector3 d = a.worldCenter - b.worldCenter;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float overlap = (a.size[i] + b.size[i]) / 2f - Math.Abs(d[i]);
				if (overlap <= 0f) return false;
				if (overlap < best)
				{
					best = overlap;
					normal = Vector3.zero;
					normal[i] = d[i] >= 0f ? 1f : -1f;
				}
			}
			return true;
		}

		/// <summary>Tests each body's boxes against every other collider and sends Enter or Stay messages to the body.</summary>
		internal static void Step ()
		{
			List<BoxCollider> all = Colliders().ToList();
			HashSet<Tuple<Rigidbody, Collider>> now = new HashSet<Tuple<Rigidbody, Collider>>();
			foreach (Rigidbody body in Engine.LiveComponents(typeof(Rigidbody)).Cast<Rigidbody>().ToList())
			{
				List<BoxCollider> own = all.Where(c => c.attachedRigidbody == body).ToList();
				foreach (BoxCollider other in all)
				{
					if (body.destroyed || other.destroyed || own.Contains(other) || !other.enabled) continue;
					Vector3 normal = Vector3.zero;
					BoxCollider mine = own.FirstOrDefault(c => c.enabled && !c.destroyed && Overlap(c, other, out normal));
					if (mine == null) continue;
					Tuple<Rigidbody, Collider> key = Tuple.Create(body, (Collider)other);
					now.Add(key);
					bool enter = !touching.Contains(key);
					if (mine.isTrigger || other.isTrigger)
					{
						body.gameObject.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerStay", other);
					}
					else
					{
						Collision collision = new Collision { collider = other, contacts = new[] { new ContactPoint { normal = normal } } };
						body.gameObject.SendMessage(enter ? "OnCollisionEnter" : "OnCollisionStay", collision);
					}
				}
			}
			// No Exit message is ever sent when a pair stops touching, and only the body's object
			// gets one, unlike Unity.
			touching = now;
		}

		/// <summary>The nearest enabled collider on the layer mask that the ray crosses within maxDistance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float nearest = maxDistance;
			bool found = false;
			foreach (BoxCollider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float tmin = 0f, tmax = nearest;
				Vector3 min = c.worldCenter - c.size / 2f, max = c.worldCenter + c.size / 2f;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(ray.direction[i]) < 1e-8f) { miss = ray.origin[i] < min[i] || ray.origin[i] > max[i]; continue; }
					float t1 = (min[i] - ray.origin[i]) / ray.direction[i], t2 = (max[i] - ray.origin[i]) / ray.direction[i];
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
					miss = tmin > tmax;
				}
				if (miss) continue;
				nearest = tmin;
				found = true;
				// The hit carries only the collider; point, distance and normal stay at their
				// defaults, where Unity fills them.
				hit = new RaycastHit { collider = c };
			}
			return found;
		}
	}

	/// <summary>Editor drawing: a player draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere (Vector3 center, float radius) { }
		public static void DrawLine (Vector3 from, Vector3 to) { }
	}
}
