// Stand-in for the Unity engine's player loop (UnityEngine): waking objects, messages, coroutines, destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waiting;
		internal float resumeTime;
		internal int yieldedAt;
		internal bool done;
	}

	/// <summary>The world the stand-in runs: every object, the frame's phases and the scenes.</summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
		internal static string pendingLevel;
		internal static bool loading;
		static readonly List<Component> asleep = new List<Component>();
		static int phase;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static IEnumerable<Component> AllComponents ()
		{
			return objects.ToList().Where(g => !g.destroyed).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed);
		}

		internal static IEnumerable<Component> LiveComponents (Type type)
		{
			return AllComponents().Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
		}

		static IEnumerable<MonoBehaviour> Running ()
		{
			return AllComponents().OfType<MonoBehaviour>().Where(b => b.live && b.started && !b.destroyed);
		}

		/// <summary>The named method of the type, searched from the most derived class up, private ones too.</summary>
		internal static MethodInfo FindMethod (Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => Math.Abs(m.GetParameters().Length - args)).ToArray();
				found = candidates.FirstOrDefault();
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls the message on the behaviour if it has it; an exception is logged and the loop goes on.</summary>
		internal static object Call (MonoBehaviour b, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(b.GetType(), name, withArg ? 1 : 0);
			if (m == null) return null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
				{
					Type pt = ps[0].ParameterType;
					args = new[] { arg == null || pt.IsInstanceOfType(arg) ? arg : pt.IsEnum ? Enum.Parse(pt, arg.ToString()) : Convert.ChangeType(arg, pt, System.Globalization.CultureInfo.InvariantCulture) };
				}
				object result = m.Invoke(b, args);
				// Every message method that returns IEnumerator is run as a coroutine here,
				// including Update, LateUpdate and FixedUpdate. Unity does this only for messages
				// such as Start and the collision ones, and logs an error for an Update that is a
				// coroutine.
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result, null);
				return result;
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
				return null;
			}
		}

		internal static void Send (GameObject go, string name, object value)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (!b.destroyed) Call(b, name, value, value != null);
			}
		}

		internal static void Added (Component c)
		{
			if (loading) asleep.Add(c);
			else if (c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake (Component c)
		{
			if (c.awoken || c.destroyed || c.gameObject.transform.root.gameObject.prefab) return;
			c.awoken = true;
			c.EngineAwake();
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) Call(b, "Awake");
			if (c is Behaviour) Refresh((Behaviour)c);
		}

		/// <summary>Sends OnEnable or OnDisable when a behaviour starts or stops being awake, on and active.</summary>
		internal static void Refresh (Behaviour b)
		{
			bool want = b.awoken && b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy;
			if (want == b.live) return;
			b.live = want;
			if (b is MonoBehaviour) Call((MonoBehaviour)b, want ? "OnEnable" : "OnDisable");
		}

		/// <summary>An object became active or inactive in the hierarchy: wake, enable or disable its subtree.</summary>
		internal static void ActiveChanged (GameObject go)
		{
			if (loading) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToList())
			{
				if (active) Wake(c);
				if (c is Behaviour && c.awoken) Refresh((Behaviour)c);
				if (!active) foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				if (child.gameObject.activeSelf) ActiveChanged(child.gameObject);
			}
		}

		internal static void DestroyNow (Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyComponent(c);
				go.destroyed = true;
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				objects.Remove(go);
			}
			else DestroyComponent((Component)obj);
		}

		static void DestroyComponent (Component c)
		{
			if (c.destroyed) return;
			Behaviour b = c as Behaviour;
			if (b != null && b.live)
			{
				b.live = false;
				if (b is MonoBehaviour) Call((MonoBehaviour)b, "OnDisable");
			}
			if (b is MonoBehaviour && c.awoken) Call((MonoBehaviour)b, "OnDestroy");
			c.destroyed = true;
			foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}

		/// <summary>Copies an object and its children; references inside the copied tree point at the copies.</summary>
		internal static Object Copy (Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			loading = wasLoading;
			if (!loading)
			{
				foreach (Component c in map.Values.OfType<Component>()) asleep.Remove(c);
				ActiveChanged(copy);
			}
			return map[original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelfFlag;
			map[source] = go;
			go.transform.parentTransform = parent;
			if (parent != null) parent.children.Add(go.transform);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Skip(1))
			{
				Component clone = c.ShallowCopy();
				clone.owner = go;
				clone.awoken = false;
				if (clone is Behaviour) ((Behaviour)clone).live = false;
				if (clone is MonoBehaviour) ((MonoBehaviour)clone).started = false;
				go.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap (Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object value = f.GetValue(c) as Object;
					Object mapped;
					if (value != null && map.TryGetValue(value, out mapped)) f.SetValue(c, mapped);
				}
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step (Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
				co.waiting = co.routine.Current;
				co.yieldedAt = ++phase;
				WaitForSeconds w = co.waiting as WaitForSeconds;
				if (w != null) co.resumeTime = Time.time + w.seconds;
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.LogException(e);
			}
		}

		/// <summary>Resumes the coroutines whose wait matches this point of the frame.</summary>
		static void Resume (Func<Coroutine, bool> ready)
		{
			int now = ++phase;
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.yieldedAt >= now || Object.IsNull(co.owner)) continue;
				if (ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done || Object.IsNull(c.owner));
		}

		static bool WaitsForFrame (Coroutine co)
		{
			if (co.waiting is WaitForSeconds) return Time.time >= co.resumeTime;
			// A yielded Coroutine falls into this next-frame case, so the caller resumes one frame
			// later. In Unity the caller waits until the inner coroutine has finished.
			return !(co.waiting is WaitForFixedUpdate || co.waiting is WaitForEndOfFrame) && co.yieldedAt < frameStartPhase;
		}

		static int frameStartPhase;

		static void RunStarts ()
		{
			foreach (MonoBehaviour b in AllComponents().OfType<MonoBehaviour>().Where(b => b.live && !b.started).ToList())
			{
				if (b.started || !b.live) continue;
				b.started = true;
				Call(b, "Start");
			}
		}

		static void Message (string name)
		{
			foreach (MonoBehaviour b in Running().ToList()) if (b.live && !b.destroyed) Call(b, name);
		}

		/// <summary>One frame of 1/60 s: fixed steps, Update, coroutines, LateUpdate, OnGUI, end of frame, destroys, level load.</summary>
		internal static void Frame ()
		{
			frameStartPhase = ++phase;
			RunStarts();
			Time.realTime += Time.unscaledDeltaTime;
			Time.frameDelta = Time.unscaledDeltaTime * Time.timeScale;
			Time.frameTime += Time.frameDelta;
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.frameTime + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Message("FixedUpdate");
				Physics.Step();
				Resume(co => co.waiting is WaitForFixedUpdate);
				Time.inFixedStep = false;
				RunStarts();
			}
			RunStarts();
			Message("Update");
			Resume(WaitsForFrame);
			Message("LateUpdate");
			GUI.BeginFrame();
			// OnGUI runs once per frame here, while Unity calls it once for each GUI event, so at
			// least a layout pass and a repaint pass in every frame.
			Message("OnGUI");
			GUI.EndFrame();
			Resume(co => co.waiting is WaitForEndOfFrame);
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingLevel != null) LoadNow();
		}

		/// <summary>Destroys what is not kept, runs the scene's builder, wakes what it made, then sends OnLevelWasLoaded.</summary>
		internal static void LoadNow ()
		{
			string level = pendingLevel;
			pendingLevel = null;
			Action build;
			if (!builders.TryGetValue(level, out build))
			{
				Debug.LogError("Level '" + level + "' is not registered");
				return;
			}
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
			coroutines.RemoveAll(c => c.done || Object.IsNull(c.owner));
			Application.loadedLevelName = level;
			Application.loadedLevel = sceneIndex[level];
			Time.levelLoadTime = Time.frameTime;
			loading = true;
			try { build(); }
			finally { loading = false; }
			List<Component> waking = asleep.ToList();
			asleep.Clear();
			foreach (Component c in waking) if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
			foreach (MonoBehaviour b in AllComponents().OfType<MonoBehaviour>().ToList())
			{
				if (!b.destroyed) Call(b, "OnLevelWasLoaded", Application.loadedLevel, true);
			}
		}
	}
}
