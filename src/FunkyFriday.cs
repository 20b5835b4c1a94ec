/*
 * A Friday daily event that raises the mystery box chance. InitialSetup sets
 * GameData.MysteryBoxChanceModifier to 30, and RemoveBonus sets it back to 0. The other members
 * supply display text and the menu's icon set, and Icon returns null.
 */
using UnityEngine;

public class FunkyFriday : IDailyEvent
{
    float mysteryBoxMod = 30;

    /// <summary>
    /// Has no effect for this event.
    /// </summary>
    public void GetItNow()
    {

    }

    public void InitialSetup()
    {
        GameData.MysteryBoxChanceModifier = mysteryBoxMod;
    }

    public void RemoveBonus()
    {
        GameData.MysteryBoxChanceModifier = 0;
    }

    public string Title
    {
        get
        {
            return "Funky Friday!";
        }
    }

    public string DefinitionTitle
    {
        get
        {
            return "Mega Mystery";
        }
    }

    public string Definition
    {
        get
        {
            return "Increased chance of Mytery Cards during gameplay";
        }
    }

    public Sprite Icon
    {
        get
        {
            return null;
        }
    }

    public GameObject IconSet
    {
        get
        {
            return NMenuManager.Manager.m_DailyEvent.funkyFridaySet;
        }
    }

    public System.DayOfWeek Day
    {
        get
        {
            return System.DayOfWeek.Friday;
        }
    }
}
