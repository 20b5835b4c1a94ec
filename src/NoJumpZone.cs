/*
 * Tracks spherical zones in a shared static list so any caller can ask whether a world position
 * lies inside one. Each zone adds itself in Start and removes itself in OnDestroy. The static
 * query returns true at the first active zone whose centre is nearer than its radius.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class NoJumpZone : MonoBehaviour
{
    public float Radius = 1f;
    private static int _zi;
    static List<NoJumpZone> _JumpZones = new List<NoJumpZone>();
    
    private GameObject m_CachedGameObject;
    private Transform m_CachedTransform;

    public static bool IsInNoJumpZone(Vector3 position)
    {
		for (_zi = 0; _zi < _JumpZones.Count; ++_zi)
		{
			if (_JumpZones[_zi].IsVectorInZone(position))
			{
				return true;
			}
		}

		return false;
	}

    public void Start () 
    {
        m_CachedGameObject = gameObject;
        m_CachedTransform = m_CachedGameObject.transform;

        _JumpZones.Add( this );
	} 

	void OnDestroy()
	{
		_JumpZones.Remove( this );
	}

	bool IsVectorInZone(Vector3 position) 
    {
		// Squared distances are compared, so no square root is needed. A point exactly on the
		// radius counts as outside, and zones whose object is inactive never match.
		return m_CachedGameObject.activeInHierarchy && Vector3.SqrMagnitude(position - m_CachedTransform.position) < Radius * Radius;
	}

	void OnDrawGizmos() 
    {
		Gizmos.DrawWireSphere(m_CachedTransform.position, Radius);
		Gizmos.DrawWireCube(m_CachedTransform.position, new Vector3(Radius*2,Radius*2,Radius*2));
	}
}
