// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Transform, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool IsNull (Object o) { return (object)o == null || o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull(o); }
		public override bool Equals (object o) { return ReferenceEquals(this, o) || o == null && destroyed; }
		public override int GetHashCode () { return base.GetHashCode(); }
		public override string ToString () { return name + " (" + GetType().Name + ")"; }

		/// <summary>The first live component of the type on an active object.</summary>
		public static Object FindObjectOfType (Type type)
		{
			return Engine.LiveComponents(type).FirstOrDefault();
		}

		/// <summary>Every live component of the type on active objects, in an array of that type.</summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			List<Component> found = Engine.LiveComponents(type).ToList();
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Copy(original);
			GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
			// Position and rotation are set only after Engine.Copy has already run Awake and
			// OnEnable on an active copy, so those see the original's placement. In Unity they
			// already see the position and rotation passed in.
			go.transform.position = position;
			go.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy (Object obj) { if (!IsNull(obj)) Engine.destroyQueue.Add(obj); }

		public static void DestroyImmediate (Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool kept;
		internal bool prefab;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find (string name)
		{
			// A name containing '/' is compared whole here, while Unity reads it as a path through
			// the hierarchy.
			return Engine.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
		}

		public void SetActive (bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this);
		}

		/// <summary>Unity 4: sets this object and every child to the value.</summary>
		public void SetActiveRecursively (bool value)
		{
			foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the component and any component it requires; at run time it wakes at once.</summary>
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.type) == null) AddComponent(req.type);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}
		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T> () { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// <summary>This object's components and its children's, depth first; inactive objects only when asked.</summary>
		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}
		void Collect<T> (List<T> found, bool includeInactive)
		{
			if (destroyed || !includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T && !c.destroyed) found.Add((T)(object)c);
			foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
		}

		/// <summary>
		/// When no component has the method, nothing is reported here, while Unity's SendMessage
		/// requires a receiver by default and logs an error in that case.
		/// </summary>
		public void SendMessage (string methodName, object value = null) { Engine.Send(this, methodName, value); }

		public void BroadcastMessage (string methodName, object value = null)
		{
			foreach (GameObject go in GetComponentsInChildren<Transform>().Select(t => t.gameObject).ToList()) Engine.Send(go, methodName, value);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T> () { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void BroadcastMessage (string methodName, object value = null) { owner.BroadcastMessage(methodName, value); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }

		/// <summary>Called when the component wakes (engine components that hold state only).</summary>
		internal virtual void EngineAwake () { }

		internal Component ShallowCopy () { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }

		/// <summary>The direct child with the name, or null.</summary>
		public Transform Find (string childName) { return children.FirstOrDefault(c => c.name == childName); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		internal bool live;

		/// <summary>Turning a behaviour on or off sends OnEnable or OnDisable when its object is active.</summary>
		public bool enabled
		{
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) return;
				enabledFlag = value;
				Engine.Refresh(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// This starts the routine even when the object is inactive, while Unity refuses to start
		/// it there and logs an error.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		/// <summary>Starts the named method (private ones too) as a coroutine; only these can be stopped by name.</summary>
		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			// When no method of that name is found, m stays null and the Invoke below throws,
			// while Unity logs that the coroutine couldn't be started.
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			object result = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Engine.StartCoroutine(this, (IEnumerator)result, methodName);
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
		}
	}
}
