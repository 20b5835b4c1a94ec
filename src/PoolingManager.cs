using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps recycled objects per prefab and hands them out again before making new copies.
/// </summary>
public static class PoolingManager
{
	private static readonly Dictionary<GameObject, List<AVManagedGameObject>> m_Free = new Dictionary<GameObject, List<AVManagedGameObject>>();
	private static readonly Dictionary<GameObject, AVManagedGameObject> m_Managed = new Dictionary<GameObject, AVManagedGameObject>();

	/// <summary>
	/// A recycled copy of the prefab if there is one, else a new copy; null for no prefab.
	/// </summary>
	public static AVManagedGameObject Create(GameObject prefab)
	{
		if (prefab == null)
		{
			return null;
		}
		List<AVManagedGameObject> free;
		if (m_Free.TryGetValue(prefab, out free))
		{
			// Copies destroyed meanwhile (a scene reset) are dropped.
			while (free.Count > 0)
			{
				AVManagedGameObject obj = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
				if (obj.gameObject)
				{
					obj.InPool = false;
					obj.gameObject.SetActive(true);
					return obj;
				}
				m_Managed.Remove(obj.gameObject);
			}
		}
		AVManagedGameObject made = new AVManagedGameObject(Object.Instantiate(prefab), prefab);
		m_Managed[made.gameObject] = made;
		// A prefab kept hidden in the scene gives hidden copies; a created object is shown.
		made.gameObject.SetActive(true);
		return made;
	}

	public static AVManagedGameObject Create(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		AVManagedGameObject obj = Create(prefab);
		if (obj != null)
		{
			obj.transform.position = position;
			obj.transform.rotation = rotation;
		}
		return obj;
	}

	/// <summary>
	/// True when a recycled copy of the prefab is waiting in the pool.
	/// </summary>
	public static bool GetIsOneInPool(GameObject prefab)
	{
		List<AVManagedGameObject> free;
		return prefab != null && m_Free.TryGetValue(prefab, out free) && free.Count > 0;
	}

	/// <summary>
	/// Hides the object and keeps it for the next Create of its prefab. An object already in the pool
	/// stays there once.
	/// </summary>
	public static void Recycle(AVManagedGameObject obj)
	{
		if (obj == null || obj.InPool)
		{
			return;
		}
		obj.InPool = true;
		if (obj.gameObject)
		{
			obj.transform.parent = null;
			obj.gameObject.SetActive(false);
		}
		List<AVManagedGameObject> free;
		if (!m_Free.TryGetValue(obj.Prefab, out free))
		{
			free = new List<AVManagedGameObject>();
			m_Free[obj.Prefab] = free;
		}
		free.Add(obj);
	}

	/// <summary>
	/// Recycles a pooled object; an object made with Instantiate has no prefab to go back to and is
	/// destroyed.
	/// </summary>
	public static void Recycle(GameObject obj)
	{
		if (obj == null)
		{
			return;
		}
		AVManagedGameObject managed;
		if (m_Managed.TryGetValue(obj, out managed))
		{
			Recycle(managed);
		}
		else
		{
			Object.Destroy(obj);
		}
	}
}
