/*
 * A panel variant whose one-argument UpdateInfo only toggles the completion tick, without laying
 * out prizes or the day number.
 */
using UnityEngine;

public class DailyTaskPanelBig : DailyTaskPanel {

    public void UpdateInfo(int day)
    {
        // complete tick
        if (DailyTaskManager.Manager.GetDaysCompletedUncapped() > (day))
        {
            CompleteTick.SetActive(true);
        }
        else
        {
            CompleteTick.SetActive(false);
        }
    }
}
