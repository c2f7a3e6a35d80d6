// Stand-in for the Unity engine (UnityEngine): Camera (perspective projection from its
// transform and the screen size), box colliders and Physics.Raycast against them.
using System;

namespace UnityEngine
{
	/// <summary>A perspective camera looking along its transform's forward.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>())
							if (c.enabled)
								return c;
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }
		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = l.z == 0f ? 1e-6f : l.z;
			return new Vector3(0.5f + l.x / (2f * z * TanHalf * aspect), 0.5f + l.y / (2f * z * TanHalf), l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hx = v.x * 2f - 1f, hy = v.y * 2f - 1f;
			return transform.position + transform.rotation * new Vector3(hx * v.z * TanHalf * aspect, hy * v.z * TanHalf, v.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }

		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
	}

	/// <summary>
	/// A Collider type that does not override Hit is never hit by Physics.Raycast in this stub,
	/// unlike Unity, where every collider shape takes raycasts.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;

		/// <summary>Distance along the ray to this collider, or -1 when missed.</summary>
		internal virtual float Hit(Ray ray) { return -1f; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal override float Hit(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformVector(ray.direction);
			double tMin = double.NegativeInfinity, tMax = double.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				double half = Math.Abs(size[i]) * 0.5;
				if (Math.Abs(d[i]) < 1e-9)
				{
					if (o[i] < -half || o[i] > half)
						return -1f;
					continue;
				}
				double t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			if (tMax < tMin || tMax < 0)
				return -1f;
			// A ray starting inside the box gets tMin below 0 and is reported as a hit at distance
			// 0, unlike Unity, whose raycasts do not detect a collider that contains the ray's
			// origin.
			return (float)Math.Max(tMin, 0);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject go in Engine.SceneObjects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					if (!c.enabled)
						continue;
					float t = c.Hit(ray);
					if (t >= 0 && t <= maxDistance && t < best)
					{
						best = t;
						hit.collider = c;
						hit.distance = t;
						hit.point = ray.GetPoint(t);
					}
				}
			}
			return hit.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		}
	}
}
