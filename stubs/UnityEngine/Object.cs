// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour, attributes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags
	{
		HideAndDontSave = 61
	}

	public class Object
	{
		[NonSerialized]
		internal bool destroyed;
		[NonSerialized]
		internal string objectName = "";

		public HideFlags hideFlags { get; set; }

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// Unity's "fake null": a destroyed object equals null.
		public static implicit operator bool(Object o)
		{
			return o is not null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed)
			{
				return;
			}
			EngineLoop.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj is null || obj.destroyed)
			{
				return;
			}
			EngineLoop.DestroyNow(obj);
		}

		/// <summary>
		/// Does nothing here; in Unity it keeps the target alive when another scene loads, and
		/// SceneManager here loads no scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineLoop.FindAll(type, true))
			{
				return o;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		// The array's element type is the asked type (as in Unity, so `as T[]` works).
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>(EngineLoop.FindAll(type, false));
			Object[] array = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(array);
			return array;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in EngineLoop.FindAll(typeof(T), false))
			{
				list.Add((T)o);
			}
			return list.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)EngineLoop.Clone(original, null, false, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)EngineLoop.Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)EngineLoop.Clone(original, parent, false, null, null);
		}
	}

	public class GameObject : Object
	{
		[NonSerialized]
		internal readonly List<Component> components = new List<Component>();
		[NonSerialized]
		internal Transform transformRef;
		[NonSerialized]
		internal bool activeSelfFlag = true;
		[NonSerialized]
		internal bool isPrefab;

		/// <summary>
		/// A plain field here that takes any string; in Unity tag is a property, and setting a tag
		/// not defined in the project throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			objectName = name;
			transformRef = new Transform();
			transformRef.go = this;
			components.Add(transformRef);
			EngineLoop.Register(this);
		}

		public Transform transform => transformRef;
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfFlag;

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfFlag)
				{
					return false;
				}
				Transform p = transformRef.parentRef;
				return p is null || p.go.activeInHierarchy;
			}
		}

		// A prefab (EngineLoop.CreatePrefab) and everything under it: no messages, never found.
		internal bool InPrefab
		{
			get
			{
				if (isPrefab)
				{
					return true;
				}
				Transform p = transformRef.parentRef;
				return p is not null && p.go.InPrefab;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value)
			{
				return;
			}
			List<KeyValuePair<GameObject, bool>> before = EngineLoop.CaptureActive(this);
			activeSelfFlag = value;
			EngineLoop.ApplyActiveChanges(before);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return EngineLoop.AddComponent(this, type);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					return t;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			EngineLoop.CollectInChildren(this, includeInactive, list, true);
			return list.Count > 0 ? list[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			EngineLoop.CollectInChildren(this, includeInactive, list, false);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized]
		internal GameObject go;
		[NonSerialized]
		internal bool awoken;

		public GameObject gameObject => go;
		public Transform transform => go?.transformRef;

		public override string name
		{
			get { return go is not null ? go.name : objectName; }
			set
			{
				if (go is not null)
				{
					go.name = value;
				}
				else
				{
					objectName = value;
				}
			}
		}

		/// <summary>
		/// Read-only here; Unity's Component.tag can also be set, which sets the GameObject's tag.
		/// </summary>
		public string tag
		{
			get { return go?.tag; }
		}

		public T GetComponent<T>() => go is null ? default(T) : go.GetComponent<T>();
		public Component GetComponent(Type type) => go?.GetComponent(type);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		[NonSerialized]
		internal bool enabledFlag = true;
		// OnEnable has run and OnDisable not yet (enabled, on an active scene object).
		[NonSerialized]
		internal bool live;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
				{
					return;
				}
				enabledFlag = value;
				EngineLoop.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled => live;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized]
		internal bool started;
		[NonSerialized]
		internal List<Coroutine> routines;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutines(this);
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// Min and max are dropped here; Unity's RangeAttribute keeps them in its min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Only the one-type form is here; Unity's RequireComponent also takes two or three types,
		/// in m_Type1 and m_Type2.
		/// </summary>
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
