/*
 * Chooses the daily event to show from the device's local clock. Awake fills a day-of-week table
 * with the six weekday events, creates the two Sunday events and restores the Sunday state from
 * PlayerPrefs. GetEventForCurrentDay then returns that day's table entry, or on Sundays alternates
 * between the two Sunday events and saves the alternation. Awake has to run before
 * GetEventForCurrentDay, since the table is empty until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyEventManager : MonoBehaviour
{
    private Dictionary<DayOfWeek, IDailyEvent> DailyEventsDict = new Dictionary<DayOfWeek, IDailyEvent>();
    private SuperSunday superSunday;
    private SundaySale sundaySale;
    /// <summary>
    /// Either 0 or 1; it picks the current Sunday event and flips on each new Sunday.
    /// </summary>
    private int currentSunday;
    /// <summary>
    /// Day of the month of the last Sunday seen; it is 0 when nothing is stored, because GetInt
    /// defaults to 0.
    /// </summary>
    private int prevSundayDay;


    public TimeSpan TimeTillMidnight
    {
        get
        {
            // Local time left until the next midnight; at 23:00:00 it gives one hour.
            return DateTime.Today.AddDays(1) - DateTime.Now;
        }
    }

    private void Awake()
    {
        SetupDailyEventDict();
    }

    private void SetupDailyEventDict()
    {
        AddToDict(new ManicMonday());
        AddToDict(new TerrificTuesday());
        AddToDict(new WackyWednesday());
        AddToDict(new TryoutThursdays());
        AddToDict(new FunkyFriday());
        AddToDict(new SupremeSaturday());

        superSunday = new SuperSunday();

        sundaySale = new SundaySale();

        currentSunday = PlayerPrefs.GetInt("DailyEventCurrentSunday");
        prevSundayDay = PlayerPrefs.GetInt("DailyEventPreSundayDay");
    }

    private void AddToDict(IDailyEvent dEvent)
    {
        // The first event registered for a day wins, and any later one for the same day is
        // ignored.
        if (!DailyEventsDict.ContainsKey(dEvent.Day))
        {
            DailyEventsDict.Add(dEvent.Day, dEvent);
        }
    }

    public IDailyEvent GetEventForCurrentDay()
    {
        if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
        {
            // A different day of the month counts as a new Sunday. With a stored 0 the flip gives
            // 1 and returns SuperSunday, and a second call on the same Sunday leaves it unchanged.
            if (DateTime.Now.Day != prevSundayDay)
            {
                currentSunday = (currentSunday + 1) % 2;
                prevSundayDay = DateTime.Now.Day;
            }

            Debug.Log("CURRENT SUNDAY " + DateTime.Now.Day + " " + prevSundayDay + " " + currentSunday);
            PlayerPrefs.SetInt("DailyEventCurrentSunday", currentSunday);
            PlayerPrefs.SetInt("DailyEventPreSundayDay", DateTime.Now.Day);
            PlayerPrefs.Save();

            if (currentSunday == 0)
            {
                return sundaySale;
            }
            else
            {
                return superSunday;
            }
        }
        else
        {
            if (DailyEventsDict.ContainsKey(DateTime.Now.DayOfWeek))
            {
                return DailyEventsDict[DateTime.Now.DayOfWeek];
            }
            else
            {
                // Fallback for any weekday missing from the table.
                return DailyEventsDict[DayOfWeek.Monday];
            }
        }
    }
}
