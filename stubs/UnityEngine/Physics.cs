// Stand-in for Unity's camera, renderer and physics, kept plain: an orthographic camera 480 units
// tall, box colliders, bodies that fall and stop on what they land on. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Component
	{
		public float aspect => (float)Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 point)
		{
			// Unlike Unity, the view here is fixed at 480 world units tall and the ray always
			// points along +z, whatever the camera's orthographic size or rotation.
			float k = 480f / Screen.height;
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (point.x - Screen.width / 2f) * k, c.y + (point.y - Screen.height / 2f) * k, c.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			float k = Screen.height / 480f;
			Vector3 c = transform.position;
			return new Vector3((world.x - c.x) * k + Screen.width / 2f, (world.y - c.y) * k + Screen.height / 2f, world.z - c.z);
		}
	}

	public class Renderer : Component
	{
		public virtual Bounds bounds => new Bounds(transform.position, default);
	}

	public class Collider : Component
	{
		public Vector3 size;
		internal Vector3 half => size * 0.5f;
	}

	public sealed class BoxCollider : Collider { }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;

		/// <summary>Pushes the body away from the explosion (lowered by upwardsModifier), less with distance.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			// The push goes straight into velocity with no mass, and z is taken from the body so
			// it stays in its plane; Unity applies a force through its physics engine.
			Vector3 d = transform.position - new Vector3(explosionPosition.x, explosionPosition.y - upwardsModifier, transform.position.z);
			float dist = d.magnitude;
			if (dist > explosionRadius) return;
			Vector3 dir = dist > 0 ? d * (1 / dist) : new Vector3(0, 1, 0);
			velocity += dir * (explosionForce * (1 - dist / explosionRadius));
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public sealed class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>
		/// Unity's default gravity is (0, -9.81, 0); this stub starts at -980.
		/// </summary>
		public static Vector3 gravity = new Vector3(0, -980, 0);
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Engine.Live().Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();

		/// <summary>The nearest collider on a masked layer along the ray (the camera looks along +z).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default;
			float best = distance;
			foreach (Collider c in Colliders())
			{
				Vector3 p = c.transform.position, h = c.half;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || p.z + h.z < ray.origin.z) continue;
				if (Mathf.Abs(ray.origin.x - p.x) > h.x || Mathf.Abs(ray.origin.y - p.y) > h.y) continue;
				float d = System.Math.Max(0, p.z - h.z - ray.origin.z);
				if (d < best || (hitInfo.transform == null && d <= best))
				{
					best = d;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Vector3 p = c.transform.position, h = c.half;
				float dx = System.Math.Max(Mathf.Abs(position.x - p.x) - h.x, 0);
				float dy = System.Math.Max(Mathf.Abs(position.y - p.y) - h.y, 0);
				float dz = System.Math.Max(Mathf.Abs(position.z - p.z) - h.z, 0);
				return new Vector3(dx, dy, dz).magnitude <= radius;
			}).ToArray();
		}

		/// <summary>Moves every body; a falling one stops on the highest collider top it passes.
		/// OnCollisionEnter goes to both objects once per new contact.</summary>
		internal static void Step()
		{
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<Collider> colliders = Colliders();
			float dt = Time.deltaTime;
			foreach (GameObject g in Engine.Live())
			{
				Rigidbody body = g.rigidbody;
				if (body == null) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				Collider own = g.GetComponent<Collider>();
				float oldBottom = g.transform.position.y - (own == null ? 0 : own.half.y);
				g.transform.position += body.velocity * dt;
				if (own == null || body.velocity.y >= 0) continue;
				float newBottom = oldBottom + body.velocity.y * dt, top = float.MinValue;
				Collider support = null;
				foreach (Collider c in colliders)
				{
					float t = c.transform.position.y + c.half.y;
					bool under = Mathf.Abs(c.transform.position.x - g.transform.position.x) < c.half.x + own.half.x;
					if (c != own && under && t <= oldBottom + 0.01f && t >= newBottom && t > top)
					{
						support = c;
						top = t;
					}
				}
				if (support == null) continue;
				g.transform.Translate(0, top - newBottom, 0);
				body.velocity = default;
				body.angularVelocity = default;
				now.Add((own, support));
			}
			foreach ((Collider a, Collider b) in now)
				if (!contacts.Contains((a, b)))
				{
					a.gameObject.Send("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					b.gameObject.Send("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			contacts = now;
		}
	}
}
