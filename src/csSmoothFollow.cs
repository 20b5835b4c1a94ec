/*
 * Camera follower. Each LateUpdate places the camera behind the target at a damped distance and
 * yaw, raises it by height and points it at the target. SetLerp starts a blend of about one second
 * to a given position and rotation; following pauses and GameData.InCutscene is true while it
 * runs. When the blend ends the flag is cleared and following resumes in the same frame.
 * SetNewTarget switches which transform is followed.
 */
using UnityEngine;

public class csSmoothFollow: MonoBehaviour {
	
	
	
	public float TargetDistance = 0.6f;
	
	/// <summary>
	/// Current distance, eased toward TargetDistance each frame and capped at MaxDistance.
	/// </summary>
	private float m_Distance = 0.6f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float distanceDamping = 5.0f;
	
	public float MaxDistance = 4.0f;
	
	public Transform target;
	
	private Transform m_Transform;
	
	private Vector3 m_TempPosition;
	
	// Use this for initialization
	void Start() {
		// Starts at the target distance, so the first frame has no ease-in.
		m_Distance = TargetDistance;
		m_Transform = transform;
	}
	
	    public void SetNewTarget(Transform camTarget)
    {
        target = camTarget;
        // Smooth camera initial setup
        
        targetOffset = transform.position;
        startTempPos = target.position;
    }
    
    public void SetLerp(Vector3 LerpPos, Vector3 Rotation)
    {
        lerpPos = LerpPos;
        lerpRot = Quaternion.Euler(Rotation);
        startLerpPos = m_Transform.position;
        startLerpRot = m_Transform.rotation;
        lerping = true;
        lerpTime = 0;
        GameData.InCutscene = true;
        Debug.Log("CUTSCENE SET LERP");
    }
    
    /// <summary>
    /// Snaps the follow distance back to TargetDistance, skipping the eased approach.
    /// </summary>
    public void ForceToPosition(Vector3 pos)
    {
        lerpPos = pos;
        startLerpPos = m_Transform.position;
        m_Distance = TargetDistance;
    }
    
    Vector3 startLerpPos;
    Quaternion startLerpRot;
    
    float lerpTime;
    bool lerping;
    Vector3 lerpPos; 
    Quaternion lerpRot;
    
    Vector3 cameraStartOffset;
    Vector3 targetOffset;
    
    
    
     Vector3 startTempPos;
    
    float offCount;
    
    
    	void LateUpdate() {
        
        if (lerping)
        {
            lerpTime+=Time.deltaTime;
            // Vector3.Lerp and Quaternion.Lerp clamp t to the 0 to 1 range, so a long frame cannot
            // overshoot the end pose.
            m_Transform.position = Vector3.Lerp(startLerpPos, lerpPos, lerpTime);
            m_Transform.rotation = Quaternion.Lerp(startLerpRot, lerpRot, lerpTime);
            
            // Returns early until lerpTime reaches 1, so following does not fight the blend.
            if (lerpTime < 1.0f)
                return;
            
            lerping = false;
            GameData.InCutscene = false;
        }
        
		// Early out if we don't have a target
		if (!target) return;
		
		m_TempPosition = target.position;
		
		
		// Only the target's yaw is followed, so its pitch and roll do not move the camera.
		float wantedRotationAngle = target.eulerAngles.y;
		// Calculate the current rotation angles
		float currentRotationAngle = m_Transform.eulerAngles.y;
		
		// Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		// Example: with distanceDamping at 5 and 60 frames per second, each frame closes about 8%
		// of the gap to TargetDistance.
		m_Distance = Mathf.Lerp(m_Distance, TargetDistance, distanceDamping * Time.deltaTime);
		
		if (m_Distance > MaxDistance) {
			m_Distance = MaxDistance;
		}
		
		// Set the height of the camera
		m_TempPosition -= Quaternion.Euler(0, currentRotationAngle, 0) * Vector3.forward * m_Distance;
		m_TempPosition = new Vector3(m_TempPosition.x, m_TempPosition.y + height, m_TempPosition.z);
        
        // smooth camera shift between target             
        
        cameraStartOffset = Vector3.Lerp(targetOffset, m_TempPosition, offCount);
        
        offCount += Time.deltaTime;
        if (offCount != 1)
            offCount = 1.0f;
        
		// Adjust the position of the camera
		
		m_Transform.position = m_TempPosition;
		
		// Always look at the target
		
		m_Transform.LookAt(target);

	}
}
