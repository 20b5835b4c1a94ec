// Stand-in for the Unity engine: Transform (hierarchy, local/world position, rotation, scale) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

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

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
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
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale => parentRef is null ? localScl : Vector3.Scale(parentRef.lossyScale, localScl);

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Transform parent
		{
			get { return parentRef; }
			set { SetParent(value, true); }
		}

		public Transform root => parentRef is null ? this : parentRef.root;
		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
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

		public Vector3 TransformDirection(Vector3 d)
		{
			return rotation * d;
		}

		public Vector3 InverseTransformDirection(Vector3 d)
		{
			return Quaternion.Inverse(rotation) * d;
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

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
			{
				localRotation = localRot * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				localRotation = localRot * Quaternion.AngleAxis(angle, axis);
			}
			else
			{
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
			}
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? rotation * translation : translation);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public Transform Find(string n)
		{
			foreach (Transform c in children)
			{
				if (c.name == n)
				{
					return c;
				}
			}
			return null;
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t is not null; t = t.parentRef)
			{
				if (ReferenceEquals(t, p))
				{
					return true;
				}
			}
			return false;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}
}
