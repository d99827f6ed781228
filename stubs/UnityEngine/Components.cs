// Stand-in for the Unity 3 engine (not the engine itself): physics, camera, rendering, GUI and
// audio components. Physics is plain (gravity, forces, drag, boxes for raycasts, no contacts);
// rendering and audio types only hold their values; GUI keeps what was drawn for the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public float angularDrag = 0.05f;
		public float mass = 1;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		Vector3 force;

		public void AddForce(Vector3 f) { force += f; }
		public void AddRelativeForce(Vector3 f) { force += transform.rotation * f; }

		/// One fixed step: gravity and the forces given since the last step, then drag, then the move.
		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity += ((useGravity ? Physics.gravity : Vector3.zero) + force / mass) * dt;
				velocity *= Math.Max(0, 1 - drag * dt);
				transform.position += velocity * dt;
			}
			force = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 impactForceSum;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class HingeJoint : Component
	{
		public float breakForce = float.PositiveInfinity;
		public float breakTorque = float.PositiveInfinity;
	}

	public class FixedJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// The nearest active, enabled collider whose box (position, localScale) the ray crosses.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject o in Engine.objects.Where(o => o.active))
			{
				Collider c = o.collider;
				float d;
				if (c != null && c.enabled && BoxDistance(ray, o.transform, out d) && d <= distance && d < hit.distance)
					hit = new RaycastHit { transform = o.transform, collider = c, distance = d };
			}
			return hit.collider != null;
		}

		/// <summary>
		/// The box is axis-aligned, sized by localScale alone, and ignores rotation, unlike a Unity
		/// BoxCollider. A ray that starts inside a box hits it at distance 0, while Unity misses a
		/// collider the ray starts in.
		/// </summary>
		static bool BoxDistance(Ray ray, Transform box, out float near)
		{
			near = 0;
			float far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { box.position.x, box.position.y, box.position.z };
			float[] h = { Math.Abs(box.localScale.x) / 2, Math.Abs(box.localScale.y) / 2, Math.Abs(box.localScale.z) / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-6f)
				{
					if (Math.Abs(o[i] - c[i]) > h[i])
						return false;
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far;
		}
	}

	/// Orthographic camera looking along +z. The near plane may lie behind the camera.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public Color backgroundColor;

		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Camera rotation is ignored: rays always run along +z, unlike Unity, where they follow
		/// the camera's facing.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = transform.position;
			float x = p.x + (position.x / Screen.width * 2 - 1) * orthographicSize * Aspect;
			float y = p.y + (position.y / Screen.height * 2 - 1) * orthographicSize;
			return new Ray(new Vector3(x, y, p.z + nearClipPlane), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(((position.x - p.x) / (orthographicSize * Aspect) + 1) * Screen.width / 2,
				((position.y - p.y) / orthographicSize + 1) * Screen.height / 2, position.z - p.z);
		}
	}

	public class Texture : Object { }
	public class Mesh : Object { }
	public class Font : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
		public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class TrailRenderer : Renderer
	{
		public float startWidth = 1;
		public float time = 1;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class GUITexture : Behaviour
	{
		public Color color;
		public Rect pixelInset;
	}

	public class GUIStyle
	{
		public Font font;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public static class GUI
	{
		public static Color color;
		/// What OnGUI drew in the last frame, for the host to show.
		public static readonly List<string> drawn = new List<string>();

		/// <summary>
		/// Only a text line is recorded for the host; nothing is drawn and the style is ignored,
		/// unlike Unity.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add("label " + position + " " + text); }
		public static void DrawTexture(Rect position, Texture image) { drawn.Add("texture " + position + " " + image); }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public Vector3 worldVelocity;
		public int particleCount;
		public void Emit(int count) { particleCount += count; }
	}

	public class ParticleAnimator : Component { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop is called, unlike Unity, where it turns false once a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
