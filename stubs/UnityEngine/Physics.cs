// Stand-in for the Unity engine, not the engine: cameras, colliders, raycasts on collider bounds,
// rigidbodies moved by their velocity, and the collision data a host sends with SendMessage.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		bool m_CustomProjection;
		Matrix4x4 m_Projection;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_CustomProjection) return m_Projection;
				if (orthographic)
					return Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
			set { m_Projection = value; m_CustomProjection = true; }
		}

		// The camera-space point for a screen point at depth z in front of the camera.
		Vector3 ScreenToLocal(Vector3 p)
		{
			float nx = p.x / Screen.width * 2 - 1;
			float ny = p.y / Screen.height * 2 - 1;
			float halfHeight = orthographic ? orthographicSize : p.z * Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(nx * halfHeight * aspect, ny * halfHeight, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 local = ScreenToLocal(position);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}

		// The first enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.s_All)
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>
		/// A collider other than a BoxCollider gets a zero-size box at its transform's position
		/// here, unlike Unity, where every collider's bounds enclose its shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// The world-space box around the transformed corners.
		public override Bounds bounds
		{
			get
			{
				Vector3 e = size * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
					b.Encapsulate(transform.TransformPoint(corner));
				}
				return b;
			}
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	// What the physics engine would pass to OnCollisionEnter/Stay/Exit; built by the host.
	public class Collision
	{
		public Collider collider { get; private set; }
		public ContactPoint[] contacts { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }

		public Collision(Collider collider, params ContactPoint[] contacts)
		{
			this.collider = collider;
			this.contacts = contacts;
		}
	}

	/// <summary>
	/// Only two of Unity's modes exist here; Unity also has Acceleration and VelocityChange.
	/// </summary>
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		// A unit mass: an impulse changes the velocity by the force.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
		}

		// Only the linear part: no rotation is simulated.
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, distance);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
		}

		// Against the world bounds of every enabled collider, nearest first; a collider that holds
		// the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Ray ray = new Ray(origin, direction);
			float best = distance;
			bool found = false;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled) continue;
				Bounds b = c.bounds;
				float d;
				if (b.Contains(origin) || !b.IntersectRay(ray, out d) || d > best) continue;
				best = d;
				found = true;
				Vector3 p = ray.GetPoint(d);
				hitInfo = new RaycastHit { point = p, distance = d, collider = c, normal = FaceNormal(b, p) };
			}
			return found;
		}

		static Vector3 FaceNormal(Bounds b, Vector3 p)
		{
			Vector3 q = p - b.center, e = b.extents;
			float dx = Mathf.Abs(Mathf.Abs(q.x) - e.x), dy = Mathf.Abs(Mathf.Abs(q.y) - e.y), dz = Mathf.Abs(Mathf.Abs(q.z) - e.z);
			if (dy <= dx && dy <= dz) return new Vector3(0, Mathf.Sign(q.y), 0);
			if (dx <= dz) return new Vector3(Mathf.Sign(q.x), 0, 0);
			return new Vector3(0, 0, Mathf.Sign(q.z));
		}
	}

	public struct LayerMask
	{
		/// <summary>
		/// Only these names resolve in this stub, and any other name gives -1; Unity reads layer
		/// names from the project's tag and layer settings, so which names exist beyond the
		/// built-in layers depends on the project.
		/// </summary>
		static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
			{ "GUI", 8 }, { "Snow", 9 }
		};

		public static int NameToLayer(string layerName)
		{
			int layer;
			return s_Layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}
}
