// Stand-in for the Unity engine: colliders and Physics queries (rays and spheres against the scene's BoxColliders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal Vector3 WorldCenter => transform.TransformPoint(center);

		internal Vector3 HalfExtents
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			}
		}

		public override Bounds bounds
		{
			get
			{
				Quaternion r = transform.rotation;
				Vector3 h = HalfExtents;
				Vector3 ax = r * new Vector3(h.x, 0f, 0f);
				Vector3 ay = r * new Vector3(0f, h.y, 0f);
				Vector3 az = r * new Vector3(0f, 0f, h.z);
				Vector3 e = new Vector3(
					Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
					Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
					Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(WorldCenter, e * 2f);
			}
		}
	}

	/// <summary>
	/// Exposes no collider; Unity's RaycastHit also gives the collider, rigidbody and texture data
	/// of the hit.
	/// </summary>
	public struct RaycastHit
	{
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;

		public Vector3 point => m_Point;
		public Vector3 normal => m_Normal;
		public float distance => m_Distance;
		public Transform transform => m_Collider?.transform;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		/// <summary>
		/// Only BoxColliders are tested, so Raycast and CheckSphere here miss every other collider
		/// shape, which Unity's queries would hit.
		/// </summary>
		private static IEnumerable<BoxCollider> Boxes(int layerMask)
		{
			List<BoxCollider> list = EngineLoop.boxColliders;
			for (int i = 0; i < list.Count; i++)
			{
				BoxCollider b = list[i];
				if (b.enabled && !b.destroyed && b.go is not null && !b.go.InPrefab && b.go.activeInHierarchy
					&& (layerMask & (1 << b.go.layer)) != 0)
				{
					yield return b;
				}
			}
		}

		// Ray against an oriented box; a ray starting inside the box does not hit it (as in Unity).
		private static bool RayBox(BoxCollider b, Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Quaternion inv = Quaternion.Inverse(b.transform.rotation);
			Vector3 o = inv * (origin - b.WorldCenter);
			Vector3 d = inv * dir;
			Vector3 h = b.HalfExtents;
			float[] originAxes = { o.x, o.y, o.z };
			float[] dirAxes = { d.x, d.y, d.z };
			float[] halfAxes = { h.x, h.y, h.z };
			float tmin = float.NegativeInfinity;
			float tmax = float.PositiveInfinity;
			int axis = -1;
			float sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dirAxes[i]) < 1e-9f)
				{
					if (Math.Abs(originAxes[i]) > halfAxes[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (-halfAxes[i] - originAxes[i]) / dirAxes[i];
				float t2 = (halfAxes[i] - originAxes[i]) / dirAxes[i];
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
				}
				if (t1 > tmin)
				{
					tmin = t1;
					axis = i;
					sign = dirAxes[i] > 0f ? -1f : 1f;
				}
				if (t2 < tmax)
				{
					tmax = t2;
				}
			}
			if (tmax < tmin || tmin < 0f || axis < 0 || tmin > maxDistance)
			{
				return false;
			}
			Vector3 n = axis == 0 ? new Vector3(sign, 0f, 0f) : (axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign));
			hit.m_Distance = tmin;
			hit.m_Point = origin + dir * tmin;
			hit.m_Normal = b.transform.rotation * n;
			hit.m_Collider = b;
			return true;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f)
			{
				return false;
			}
			bool any = false;
			foreach (BoxCollider b in Boxes(layerMask))
			{
				if (RayBox(b, origin, dir, maxDistance, out RaycastHit h) && (!any || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					any = true;
				}
			}
			return any;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask)
		{
			foreach (BoxCollider b in Boxes(layerMask))
			{
				Vector3 p = Quaternion.Inverse(b.transform.rotation) * (position - b.WorldCenter);
				Vector3 h = b.HalfExtents;
				Vector3 q = new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
				if ((p - q).sqrMagnitude <= radius * radius)
				{
					return true;
				}
			}
			return false;
		}

		public static bool CheckSphere(Vector3 position, float radius)
		{
			return CheckSphere(position, radius, DefaultRaycastLayers);
		}
	}
}
