/*
 * Each frame points this object's forward axis at the main camera, then turns it 90 degrees in
 * local space: about X when rotated is true, otherwise about Z.
 */
using UnityEngine;

public class BillboardPlane : MonoBehaviour
{
	public Transform CameraTransform;
    public Transform m_Transform;
    public bool rotated = true; 

    // Use this for initialization
	void Start ()
    {
		CameraTransform = Camera.main.transform;
        m_Transform = this.gameObject.transform;
	}
    // Update is called once per frame
    void Update ()
    {
        m_Transform.LookAt(CameraTransform.position);
        if (rotated)
        {
            m_Transform.Rotate(90, 0, 0);
        }
        else
        {
            m_Transform.Rotate(0, 0, 90);
        }
	}
}
