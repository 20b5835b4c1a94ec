/*
 * Maps mission levels to badge icons from an inspector-set list, building the table once in Start
 * and serving it through a static instance set in Awake. Levels with no badge get the
 * MoreComingSoon object, and so does any lookup made before Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionBadges : MonoBehaviour
{
    private static MissionBadges _Instance;

    public GameObject MoreComingSoon;

    public Badge[] AllBadges;

    private Dictionary<int, GameObject> BadgeToLevel;

    public static MissionBadges Instance { get { return _Instance; } }

    private void Awake()
    {
        _Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        BadgeToLevel = new Dictionary<int, GameObject>();
        for (int badgeCount = 0; badgeCount < AllBadges.Length; badgeCount++)
        {
            for (int badgeLevel = 0; badgeLevel < AllBadges[badgeCount].LevelsShownAt.Length; badgeLevel++)
            {
                // Dictionary.Add throws on a repeated key, so each level may appear in only one
                // badge's LevelsShownAt.
                BadgeToLevel.Add(AllBadges[badgeCount].LevelsShownAt[badgeLevel], AllBadges[badgeCount].BadgeIcon);
            }
        }
    }

    public GameObject GetBadgeAtLevel(int level)
    {
        if (BadgeToLevel != null)
        {
            if (BadgeToLevel.ContainsKey(level)) return BadgeToLevel[level];
        }
        return MoreComingSoon;
    }

    [System.Serializable]
    public class Badge
    {
        public int[] LevelsShownAt;
        public GameObject BadgeIcon;
    }
}
