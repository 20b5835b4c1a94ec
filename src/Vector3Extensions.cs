/*
 * Each method returns a new Vector3 with the chosen parts replaced. The receiver is a struct copy,
 * so the result must be assigned back.
 */
using UnityEngine;

public static class Vector3Extensions
{
	//Example use 'transform.position = transform.position.SetX(50);'
	public static Vector3 SetX(this Vector3 vect, float x)
	{
		return new Vector3(x, vect.y, vect.z);
	}
	
	public static Vector3 SetY(this Vector3 vect, float y)
	{
		return new Vector3(vect.x, y, vect.z);
	}
	
	public static Vector3 SetZ(this Vector3 vect, float z)
	{
		return new Vector3(vect.x, vect.y, z);
	}

    public static Vector3 SetVector(
        this Vector3 vector,
        float? x = null,
        float? y = null,
        float? z = null)
    {
        // A null argument keeps that component, so SetVector(y: 2) changes only y.
        return new Vector3(
            x == null ? vector.x : x.Value,
            y == null ? vector.y : y.Value,
            z == null ? vector.z : z.Value);
    }
}
