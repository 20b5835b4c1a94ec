/*
 * Shows one mission in a panel and animates its completion. UpdateWithMission fills the labels,
 * skip or complete buttons, star icon and progress text from a Mission. AnimateComplete pulses the
 * active star. When the pulse ends, the panel slides off to the right, jumps off screen to the
 * left, is refilled with the stored next mission, and slides back in. The coroutines run on
 * csGranRun.Instance and stop early once GameData.GameState is Playing. AnimateComplete relies on
 * an earlier UpdateWithMission call to set currentMission and activeStars.
 */
using System.Collections;
using System.Collections.Generic;
using KnightsAndHamsters;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MissionTabObject
{
    public GameObject ParentObject;
    public tk2dTextMesh Description;
    public tk2dTextMesh Skip;
    public tk2dTextMesh SkipBack;
    public tk2dTextMesh Progress;
    public GameObject[] Stars;
    public tk2dUIItem SkipMissionButton;
    public GameObject SkipMission;
    public GameObject CompleteMission;
    private Mission currentMission;
    private Mission nextMission;
    private int activeStars;

    [HideInInspector]
    public bool IsAnimating = false;

    /// <summary>
    /// Vector3.up * 1000 marks that no resting position has been recorded yet. The first
    /// UpdateWithMission call replaces it with the panel's real local position.
    /// </summary>
    private Vector3 startPos = Vector3.up * 1000;

    public void UpdateWithMission(Mission mission, bool resetPos = true)
    {
        if (startPos == Vector3.up * 1000)
        {
            startPos = ParentObject.transform.localPosition;
        }
        // Progress at or above the goal counts as complete, so a 10 / 10 mission shows the
        // complete button.
        if (mission.Progress >= mission.Goal)
        {
            SkipMission.SetActive(false);
            CompleteMission.SetActive(true);
            Skip.text = "COMPLETE";
            SkipBack.text = "COMPLETE";
			// These assignments overwrite the English text set just above, so the labels end up
			// with these strings.
			Skip.text = "已完成";
			SkipBack.text = "已完成";
        }
        else
        {
            SkipMission.SetActive(true);
            CompleteMission.SetActive(false);
            Skip.text = "SKIP";
            SkipBack.text = "SKIP";
			Skip.text = "跳过";
			SkipBack.text = "跳过";
        }
        for (var i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(false);
        }
        if (mission.Type != MissionType.NoMoreMissions)
        {
            Description.text = Mission.GenerateDescriptionFromMission(mission);
            // mission.Stars counts from one, so a value of 3 lights Stars[2], and only when the
            // array has at least three entries. activeStars keeps that index so AnimateComplete
            // can pulse the same star.
            if (Stars.Length > mission.Stars - 1)
            {
                Stars[mission.Stars - 1].SetActive(true);
                activeStars = mission.Stars - 1;
            }
            // "N0" gives whole numbers with group separators. For example, 1500 and 2000 show as
            // "1,500 / 2,000" in cultures that use commas.
            Progress.text = mission.Progress.ToString("N0") + " / " + mission.Goal.ToString("N0");
        }
        else
        {
            Description.text = Mission.GenerateDescriptionFromMission(mission);
            Progress.text = string.Empty;
        }

        currentMission = mission;

        // ScrollOffThenOnScreen passes false here, so the panel stays off screen on the left until
        // it slides back.
        if (resetPos)
        {
            ResetToStartPos();
        }
    }

    private void ResetToStartPos()
    {
        ParentObject.transform.localPosition = startPos;
        IsAnimating = false;

    }

    public void AnimateComplete(Mission nextMission)
    {
        this.nextMission = nextMission;
        // The star pulse starts only if a mission has been shown and activeStars is a valid star
        // index.
        if (currentMission != null && Stars.Length > activeStars)
        {
            csGranRun.Instance.StartCoroutine(ScaleUpDown(Stars[activeStars], Vector3.one * 1.2f, .7f));
            IsAnimating = true;
        }
    }

    public IEnumerator ScaleUpDown(GameObject objToScale, Vector3 scaleTo, float time)
    {
        // The time is split evenly, so 0.7 gives 0.35 s growing and 0.35 s shrinking. The lerp
        // factor is t / timeToWait.
        var timeToWait = time / 2;
        var t = 0f;
        var startScale = objToScale.transform.localScale;
        while (t < timeToWait)
        {
            t += Time.deltaTime;
            if (GameData.GameState == GameState.Playing)
                yield break;

            objToScale.transform.localScale = Vector3.Lerp(startScale, scaleTo, t * (1 / timeToWait));
            yield return new WaitForEndOfFrame();
        }
        timeToWait = time / 2;
        t = 0f;
        while (t < timeToWait)
        {
            t += Time.deltaTime;
            if (GameData.GameState == GameState.Playing)
                yield break;

            objToScale.transform.localScale = Vector3.Lerp(scaleTo, startScale, t * (1 / timeToWait));
            yield return new WaitForEndOfFrame();
        }
        // Only x changes: the panel leaves toward x = 5 and comes back from x = -5, keeping its
        // current y and z.
        csGranRun.Instance.StartCoroutine(ScrollOffThenOnScreen(ParentObject, new Vector3(5, ParentObject.transform.localPosition.y, ParentObject.transform.localPosition.z), new Vector3(-5, ParentObject.transform.localPosition.y, ParentObject.transform.localPosition.z), 1f));
    }
    IEnumerator ScrollOffThenOnScreen(GameObject objToScroll, Vector3 posOffScreenRight, Vector3 posOffScreenLeft, float time)
    {
        var timeToWait = time / 2;
        var t = 0f;
        // This local position shadows the field and is where the panel returns after the swap.
        var startPos = objToScroll.transform.localPosition;

        GameAudioController.PlayMissionBack();
        while (t < timeToWait)
        {
            t += Time.deltaTime;

            if (GameData.GameState == GameState.Playing)
                yield break;

            objToScroll.transform.localPosition = Vector3.Lerp(startPos, posOffScreenRight, t * (1 / timeToWait));
            yield return new WaitForEndOfFrame();
        }

        // The panel jumps to the left side and is filled with the next mission while it is out of
        // view.
        objToScroll.transform.localPosition = posOffScreenLeft;
        UpdateWithMission(nextMission, false);

        yield return new WaitForEndOfFrame();

        var playedSound = false;
        timeToWait = time / 2;
        t = 0f;
        while (t < timeToWait)
        {
            t += Time.deltaTime;

            // With a one-second total, the forward sound plays once, 0.4 s into the 0.5 s slide
            // back.
            if (t > .4f && !playedSound)
            {
                GameAudioController.PlayMissionForward();
                playedSound = true;
            }

            if (GameData.GameState == GameState.Playing)
                yield break;

            objToScroll.transform.localPosition = Vector3.Lerp(posOffScreenLeft, startPos, t * (1 / timeToWait));
            yield return new WaitForEndOfFrame();
        }

        IsAnimating = false;
    }

}
