/*
 * A daily task panel that lays out the base panel first and then shows a missed marker over it.
 */
using UnityEngine;

public class DailyMissedTaskPanel : DailyTaskPanel {

    [SerializeField]
    private GameObject MissedX;

    public override void UpdateInfo(int day, int pos)
    {
        base.UpdateInfo(day, pos);

        MissedX.SetActive(true);
    }


}
