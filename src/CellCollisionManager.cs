using UnityEngine;

public class CellCollisionManager : MonoBehaviour
{
	public CellCollisionManager() { }

	public CellCollisionArea[] CollisionAreas;

	/// <summary>
	/// Draws each area as a yellow wire box in the editor, clamping its values first.
	/// </summary>
	public void OnDrawGizmos()
	{
		// Clamping here writes back to the serialized areas whenever gizmos are drawn.
		this.ForceConstraints();
		if (this.CollisionAreas != null)
		{
			foreach (CellCollisionArea cellCollisionArea in this.CollisionAreas)
			{
				// This is half the cell length: a Length of 0 maps to z +19.995 and a Length of 1
				// to z -19.995.
				float num = 19.995f;
				// Lean is negated, so a positive Lean sits on negative local x.
				Vector3 vector = new Vector3(-cellCollisionArea.LeanStart, 0f, Mathf.Lerp(num, -num, cellCollisionArea.LengthStart)) + base.transform.position;
				vector = this.RotateAroundPoint(vector, base.transform.position, base.transform.rotation);
				// The top corner sits 0.6 above the base.
				Vector3 vector2 = new Vector3(-cellCollisionArea.LeanEnd, 0.6f, Mathf.Lerp(num, -num, cellCollisionArea.LengthEnd)) + base.transform.position;
				vector2 = this.RotateAroundPoint(vector2, base.transform.position, base.transform.rotation);
				// Any colour set in the Inspector is replaced with yellow on every draw.
				cellCollisionArea.color = new Color(1f, 1f, 0f);
				Gizmos.color = cellCollisionArea.color;
				// Edges run along the world axes between the two rotated corners.
				Gizmos.DrawLine(new Vector3(vector.x, vector.y, vector.z), new Vector3(vector.x, vector.y, vector2.z));
				Gizmos.DrawLine(new Vector3(vector.x, vector.y, vector2.z), new Vector3(vector2.x, vector.y, vector2.z));
				Gizmos.DrawLine(new Vector3(vector2.x, vector.y, vector2.z), new Vector3(vector2.x, vector.y, vector.z));
				Gizmos.DrawLine(new Vector3(vector2.x, vector.y, vector.z), new Vector3(vector.x, vector.y, vector.z));
				Gizmos.DrawLine(new Vector3(vector.x, vector2.y, vector.z), new Vector3(vector.x, vector2.y, vector2.z));
				Gizmos.DrawLine(new Vector3(vector.x, vector2.y, vector2.z), new Vector3(vector2.x, vector2.y, vector2.z));
				Gizmos.DrawLine(new Vector3(vector2.x, vector2.y, vector2.z), new Vector3(vector2.x, vector2.y, vector.z));
				Gizmos.DrawLine(new Vector3(vector2.x, vector2.y, vector.z), new Vector3(vector.x, vector2.y, vector.z));
				Gizmos.DrawLine(new Vector3(vector.x, vector.y, vector.z), new Vector3(vector.x, vector2.y, vector.z));
				Gizmos.DrawLine(new Vector3(vector2.x, vector.y, vector.z), new Vector3(vector2.x, vector2.y, vector.z));
				Gizmos.DrawLine(new Vector3(vector.x, vector.y, vector2.z), new Vector3(vector.x, vector2.y, vector2.z));
				Gizmos.DrawLine(new Vector3(vector2.x, vector.y, vector2.z), new Vector3(vector2.x, vector2.y, vector2.z));
			}
		}
	}
	private Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, Quaternion angle) { return angle * (point - pivot) + pivot; }
	/// <summary>
	/// Keeps Length values in 0..1 and Lean values in -1.5..1.5. Start is not required to be below
	/// End.
	/// </summary>
	private void ForceConstraints()
	{
		if (this.CollisionAreas != null)
		{
			foreach (CellCollisionArea cellCollisionArea in this.CollisionAreas)
			{
				if (cellCollisionArea.LengthStart < 0f) cellCollisionArea.LengthStart = 0f;
				if (cellCollisionArea.LengthStart > 1f) cellCollisionArea.LengthStart = 1f;
				if (cellCollisionArea.LengthEnd > 1f) cellCollisionArea.LengthEnd = 1f;
				if (cellCollisionArea.LengthEnd < 0f) cellCollisionArea.LengthEnd = 0f;
				if (cellCollisionArea.LeanStart < -1.5f) cellCollisionArea.LeanStart = -1.5f;
				if (cellCollisionArea.LeanEnd > 1.5f) cellCollisionArea.LeanEnd = 1.5f;
				if (cellCollisionArea.LeanStart > 1.5f) cellCollisionArea.LeanStart = 1.5f;
				if (cellCollisionArea.LeanEnd < -1.5f) cellCollisionArea.LeanEnd = -1.5f;
			}
		}
	}
}
