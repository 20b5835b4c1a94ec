using UnityEngine;

/// <summary>
/// Put on an object whose Animation clips must follow the game's pace. It adds itself to
/// AnimationSpeedController.AnimationPauseList when it wakes (and leaves it when destroyed), and
/// sets the speed of the clips named in ClipNames: 0 while paused, the game's time multiplier
/// (slow motion), the tutorial speed, or 1.
/// </summary>
public class AnimationSpeed : MonoBehaviour
{
	public string[] ClipNames = new string[0];

	private Animation m_Animation;

	private void Awake()
	{
		m_Animation = GetComponent<Animation>();
		AnimationSpeedController.AnimationPauseList.Add(this);
	}

	private void OnDestroy()
	{
		AnimationSpeedController.AnimationPauseList.Remove(this);
	}

	public void PauseAnimations()
	{
		SetSpeed(0f);
	}

	public void ResumeAnimations()
	{
		SetSpeed(GameData.UpdateTimeMultiplier);
	}

	public void SlowMoAnimations()
	{
		SetSpeed(GameData.UpdateTimeMultiplier);
	}

	public void UpdateTutorialSpeed()
	{
		SetSpeed(GameData.TutorialSpeed);
	}

	public void UpdateNormalSpeed()
	{
		SetSpeed(1f);
	}

	private void SetSpeed(float speed)
	{
		if (m_Animation == null)
		{
			return;
		}
		for (int i = 0; i < ClipNames.Length; i++)
		{
			m_Animation[ClipNames[i]].speed = speed;
		}
	}
}
