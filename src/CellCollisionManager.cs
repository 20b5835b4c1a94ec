/*
 * Draws each CollisionAreas entry as a yellow wireframe box in the editor, placed by this object's
 * transform. Every OnDrawGizmos call first clamps each entry through ForceConstraints and then
 * resets its colour. These changes are written back into the serialized areas, not only into the
 * drawing.
 */
using UnityEngine;

public class CellCollisionManager : MonoBehaviour
{
	public CellCollisionManager() { }

	public CellCollisionArea[] CollisionAreas;

	public void OnDrawGizmos()
	{
		this.ForceConstraints();
		if (this.CollisionAreas != null)
		{
			foreach (CellCollisionArea cellCollisionArea in this.CollisionAreas)
			{
				// Half of a 39.99-long cell, the same span the car movement uses. Length 0 maps to
				// z +19.995 and Length 1 to z -19.995, so 0.25 gives z 9.9975.
				float halfLength = 19.995f;
				// Lean is negated onto x, so a positive lean lies on the negative local x side.
				// The bottom corner sits at height 0 and the top corner at 0.6.
				Vector3 bottomCorner = new Vector3(-cellCollisionArea.LeanStart, 0f, Mathf.Lerp(halfLength, -halfLength, cellCollisionArea.LengthStart)) + base.transform.position;
				bottomCorner = this.RotateAroundPoint(bottomCorner, base.transform.position, base.transform.rotation);
				Vector3 topCorner = new Vector3(-cellCollisionArea.LeanEnd, 0.6f, Mathf.Lerp(halfLength, -halfLength, cellCollisionArea.LengthEnd)) + base.transform.position;
				// The edges below run along world axes between the two rotated corners, so the
				// drawn box is always axis-aligned in world space.
				topCorner = this.RotateAroundPoint(topCorner, base.transform.position, base.transform.rotation);
				cellCollisionArea.color = new Color(1f, 1f, 0f);
				Gizmos.color = cellCollisionArea.color;
				// Draws the four bottom edges, then the four top edges, then the four verticals.
				Gizmos.DrawLine(new Vector3(bottomCorner.x, bottomCorner.y, bottomCorner.z), new Vector3(bottomCorner.x, bottomCorner.y, topCorner.z));
				Gizmos.DrawLine(new Vector3(bottomCorner.x, bottomCorner.y, topCorner.z), new Vector3(topCorner.x, bottomCorner.y, topCorner.z));
				Gizmos.DrawLine(new Vector3(topCorner.x, bottomCorner.y, topCorner.z), new Vector3(topCorner.x, bottomCorner.y, bottomCorner.z));
				Gizmos.DrawLine(new Vector3(topCorner.x, bottomCorner.y, bottomCorner.z), new Vector3(bottomCorner.x, bottomCorner.y, bottomCorner.z));
				Gizmos.DrawLine(new Vector3(bottomCorner.x, topCorner.y, bottomCorner.z), new Vector3(bottomCorner.x, topCorner.y, topCorner.z));
				Gizmos.DrawLine(new Vector3(bottomCorner.x, topCorner.y, topCorner.z), new Vector3(topCorner.x, topCorner.y, topCorner.z));
				Gizmos.DrawLine(new Vector3(topCorner.x, topCorner.y, topCorner.z), new Vector3(topCorner.x, topCorner.y, bottomCorner.z));
				Gizmos.DrawLine(new Vector3(topCorner.x, topCorner.y, bottomCorner.z), new Vector3(bottomCorner.x, topCorner.y, bottomCorner.z));
				Gizmos.DrawLine(new Vector3(bottomCorner.x, bottomCorner.y, bottomCorner.z), new Vector3(bottomCorner.x, topCorner.y, bottomCorner.z));
				Gizmos.DrawLine(new Vector3(topCorner.x, bottomCorner.y, bottomCorner.z), new Vector3(topCorner.x, topCorner.y, bottomCorner.z));
				Gizmos.DrawLine(new Vector3(bottomCorner.x, bottomCorner.y, topCorner.z), new Vector3(bottomCorner.x, topCorner.y, topCorner.z));
				Gizmos.DrawLine(new Vector3(topCorner.x, bottomCorner.y, topCorner.z), new Vector3(topCorner.x, topCorner.y, topCorner.z));
			}
		}
	}
	/// <summary>
	/// Rotates the offset from the pivot and adds the pivot back; a 90° turn about y moves
	/// pivot+(1,0,0) to pivot+(0,0,-1).
	/// </summary>
	private Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, Quaternion angle) { return angle * (point - pivot) + pivot; }
	/// <summary>
	/// Clamps Length values to 0..1 and Lean values to -1.5..1.5. Start is not ordered against end,
	/// so a start above its end is kept.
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
