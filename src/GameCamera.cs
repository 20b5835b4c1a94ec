using UnityEngine;

/// <summary>
/// The run camera rig. The main camera's csSmoothFollow trails the camera target that this class
/// moves each step: over the rider, facing the rider's way, one unit up and 0.12 ahead, with the
/// follow height at 0.89, so at the follow distance of 4 the camera sits 1.89 up and looks down
/// 12.5 degrees, the pose the run-start glide ends on. The target's height follows the rider's
/// height smoothly: slowly while rising from a jump (so the jump shows), quickly otherwise; it dips
/// while the rider slides and holds still inside a pipe. In the air states (gliding, rocket,
/// helicopter) the camera rises higher above the target.
/// </summary>
public class GameCamera
{
	private static readonly Vector3 TARGET_OFFSET = new Vector3(0f, 1f, 0.12f);

	private const float FOLLOW_HEIGHT = 0.89f;

	private const float FOLLOW_HEIGHT_IN_AIR = 1.5f;

	private const float SLIDE_DIP = 0.4f;

	public GameObject cameraTarget;

	/// <summary>
	/// The main camera's transform.
	/// </summary>
	public Transform cameraTran;

	private float height;

	private bool jumpUp;

	private bool wasInAir;

	public void CreateNewCameraTarget(Transform player)
	{
		cameraTarget = new GameObject("GameCameraTarget");
		cameraTarget.transform.position = player.position + TARGET_OFFSET;
		cameraTarget.transform.rotation = Quaternion.Euler(0f, player.rotation.eulerAngles.y, 0f);
		cameraTran = Camera.main.transform;
		height = player.position.y;
	}

	/// <summary>
	/// True when the rider jumps: the camera then rises slowly until the rider lands again.
	/// </summary>
	public void SetJumpUp(bool jump)
	{
		jumpUp = jump;
	}

	/// <summary>
	/// Puts the camera height at once, without smoothing.
	/// </summary>
	public void SetToHeight(float newHeight)
	{
		height = newHeight;
		jumpUp = false;
	}

	public void UpdatePosition(Vector3 position, Quaternion rotation, bool onGround, float slide, float dTime, PlayerState state, csSmoothFollow follow, bool inPipe)
	{
		if (onGround && wasInAir)
		{
			jumpUp = false;
		}
		wasInAir = !onGround;
		if (!inPipe)
		{
			float rate = (jumpUp && position.y > height) ? 2f : 8f;
			height = Mathf.Lerp(height, position.y, rate * dTime);
		}
		bool airState = state == PlayerState.Flying || state == PlayerState.DeathRocket || state == PlayerState.BoostHelicopter || state == PlayerState.BoostHelicopterStart;
		follow.height = Mathf.Lerp(follow.height, airState ? FOLLOW_HEIGHT_IN_AIR : FOLLOW_HEIGHT, 3f * dTime);
		Quaternion facing = Quaternion.Euler(0f, rotation.eulerAngles.y, 0f);
		Vector3 offset = TARGET_OFFSET + Vector3.down * (SLIDE_DIP * Mathf.Clamp01(slide));
		cameraTarget.transform.rotation = facing;
		cameraTarget.transform.position = new Vector3(position.x, height, position.z) + facing * offset;
	}

	/// <summary>
	/// Moves the target along its own axes (the lean to the side follows the rider's tilt).
	/// </summary>
	public void Translate(Vector3 move)
	{
		cameraTarget.transform.Translate(move);
	}

	public void Cleanup()
	{
		if (cameraTarget != null)
		{
			Object.Destroy(cameraTarget);
			cameraTarget = null;
		}
	}
}
