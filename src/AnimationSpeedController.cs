/*
 * Checks each frame and broadcasts game-state changes to every AnimationSpeed in a shared static
 * list: pause on entering Pause, resume on leaving it, slow-mo when the time multiplier changes,
 * otherwise tutorial or normal speed while the tutorial is unfinished.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationSpeedController : MonoBehaviour
{
    public static List<AnimationSpeed> AnimationPauseList = new List<AnimationSpeed>();

    private bool paused;
    /// <summary>
    /// Starts at 1, so a multiplier of 1 sends no slow-mo call.
    /// </summary>
    private float currentSpeed = 1f;

    void Update()
    {
        if (GameData.GameState == GameState.Pause)
        {
            if (!paused)
            {
                paused = true;
                for (int i = 0; i < AnimationPauseList.Count; i++)
                    AnimationPauseList[i].PauseAnimations();
            }
        }
        else
        {
            // The resume frame skips the multiplier check, so a change is applied on the next
            // frame.
            if (paused)
            {
                paused = false;
                for (int i = 0; i < AnimationPauseList.Count; i++)
                    AnimationPauseList[i].ResumeAnimations();
            }
            else
            {
                if (currentSpeed != GameData.UpdateTimeMultiplier)
                {
                    currentSpeed = GameData.UpdateTimeMultiplier;
                    for (int i = 0; i < AnimationPauseList.Count; i++)
                        AnimationPauseList[i].SlowMoAnimations();
                }
                else
                {
					// Unlike the branches above, these calls repeat every frame rather than only
					// on change.
					if (!PlayerData.CompletedTutorial)
					{
                        if (GameData.TutorialSpeed != 1f)
                        {
                            for (int i = 0; i < AnimationPauseList.Count; i++)
                                AnimationPauseList[i].UpdateTutorialSpeed();
						}
						else
						{
                            for (int i = 0; i < AnimationPauseList.Count; i++)
                                AnimationPauseList[i].UpdateNormalSpeed();
						}
					}
				}
            }
        }
    }
}
