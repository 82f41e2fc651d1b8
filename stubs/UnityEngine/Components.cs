// Stand-in for Unity's built-in components and small types (UnityEngine): they hold the state a renderer, the sound system or physics would read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		float startedAt;

		/// <summary>A sound that doesn't loop stops when its clip ends; the blank placeholder clips last a second.</summary>
		public bool isPlaying { get { return playing && (loop || Time.realTime - startedAt < 1f); } }

		internal override void EngineAwake () { if (playOnAwake) Play(); }
		public void Play () { playing = true; startedAt = Time.realTime; }
		public void Stop () { playing = false; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Material (string name) { this.name = name; }
		public Material (Material source) { name = source.name; shader = source.shader; }
	}

	public class Shader : Object
	{
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool own;

		/// <summary>As in Unity, reading gives this renderer its own copy of the material.</summary>
		public Material material
		{
			get {
				if (shared != null && !own) { shared = new Material(shared); own = true; }
				return shared;
			}
			set { shared = value; own = false; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal Vector3 worldCenter { get { return transform.position + center; } }
	}

	/// <summary>Plain stand-in: bodies go where they are moved; collisions are reported, nothing is pushed.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void MovePosition (Vector3 p)
		{
			velocity = (p - transform.position) / Time.fixedDeltaTime;
			transform.position = p;
		}
		public void MoveRotation (Quaternion r) { transform.rotation = r; }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = Color.white;
	}

	/// <summary>Legacy particles: counts what it was asked to emit.</summary>
	public class ParticleEmitter : Component
	{
		public int emitted;

		public void Emit (Vector3 pos, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity) { emitted++; }
	}

	public class ParticleSystem : Component
	{
		public void Play () { }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString () { return text; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get {
				foreach (Component c in Engine.LiveComponents(typeof(Camera))) if (((Camera)c).enabled && c.tag == "MainCamera") return (Camera)c;
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
		float Aspect { get { return Screen.width / (float)Screen.height; } }

		/// <summary>The ray from the camera through a screen point (pixels, origin bottom left).</summary>
		public Ray ScreenPointToRay (Vector3 p)
		{
			Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * TanHalf * Aspect, (p.y / Screen.height * 2f - 1f) * TanHalf, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>The screen point (pixels, origin bottom left) of a world point; z is its depth.</summary>
		public Vector3 WorldToScreenPoint (Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			return new Vector3((local.x / local.z / (TanHalf * Aspect) + 1f) / 2f * Screen.width, (local.y / local.z / TanHalf + 1f) / 2f * Screen.height, local.z);
		}
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int (LayerMask m) { return m.value; }
		public static implicit operator LayerMask (int v) { return new LayerMask { value = v }; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape }

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent (Type type) { this.type = type; }
	}
}
