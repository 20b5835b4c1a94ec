// Stand-in for the Unity engine: Transform (hierarchy, local/world position, rotation, scale) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized]
		internal Transform parentRef;
		[NonSerialized]
		internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized]
		internal Vector3 localPos = Vector3.zero;
		[NonSerialized]
		internal Quaternion localRot = Quaternion.identity;
		[NonSerialized]
		internal Vector3 localScl = Vector3.one;

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = Quaternion.Normalize(value); }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		/// <summary>
		/// Getter only here; Unity's localEulerAngles, eulerAngles and up can also be set.
		/// </summary>
		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
		}

		public Vector3 position
		{
			get { return parentRef is null ? localPos : parentRef.TransformPoint(localPos); }
			set { localPos = parentRef is null ? value : parentRef.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentRef is null ? localRot : parentRef.rotation * localRot; }
			set { localRot = Quaternion.Normalize(parentRef is null ? value : Quaternion.Inverse(parentRef.rotation) * value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		public Vector3 lossyScale => parentRef is null ? localScl : Vector3.Scale(parentRef.lossyScale, localScl);

		public Vector3 up => rotation * Vector3.up;

		public Transform parent
		{
			get { return parentRef; }
			set { SetParent(value, true); }
		}

		public int childCount => children.Count;

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws a
		/// UnityException for it.
		/// </summary>
		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentRef))
			{
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			List<KeyValuePair<GameObject, bool>> before = EngineLoop.CaptureActive(go);
			parentRef?.children.Remove(this);
			parentRef = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineLoop.ApplyActiveChanges(before);
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPos + localRot * Vector3.Scale(localScl, p);
			return parentRef is null ? local : parentRef.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentRef is null ? p : parentRef.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f)
			{
				rotation = Quaternion.LookRotation(d, worldUp);
			}
		}

		public void LookAt(Transform target)
		{
			if (target is not null)
			{
				LookAt(target.position, Vector3.up);
			}
		}

		// Rotations and moves are in the transform's own space (Unity's default, Space.Self).
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRot * Quaternion.AngleAxis(angle, axis);
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
