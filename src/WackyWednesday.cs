/*
 * Holds the Wednesday daily event and the weekly token-reward cycle. WackyWednesday switches the
 * card bonus day on and off. WeeklyRewardDefinitions holds three reward tables of six entries each
 * and maps a week number to one entry. WeeklyRewardManager keeps tokens, completion, the week
 * number and a deadline in PlayerPrefs, and starts the next week once the deadline has passed. The
 * token setter reads the current week's TokensRequired, so weekNumber decides which requirement a
 * write is checked against.
 */
using UnityEngine;
using System;
using System.Globalization;

public class WackyWednesday : IDailyEvent
{
    /// <summary>
    /// Closes the current menu first, then opens the mystery card popup.
    /// </summary>
    public void GetItNow()
    {
        NMenuManager.Manager.PopMenu();
        NMenuManager.Manager.DisplayMenuMysteryCardPopup(true);
    }

    public void InitialSetup()
    {
        CardRewardsManager.Instance.BonusDay = true;
    }

    public void RemoveBonus()
    {
        CardRewardsManager.Instance.BonusDay = false;
    }

    //IDaily functions
    public string Title { get { return "Winning Wednesday"; } }
    public string DefinitionTitle { get { return "Jackpot Joy!"; } }
    public string Definition { get { return "Increased chance of jackpot"; } }
    public Sprite Icon { get { throw new NotImplementedException(); } }
    public GameObject IconSet { get { return NMenuManager.Manager.m_DailyEvent.wackyWednesdaySet; } }
    public DayOfWeek Day { get { return DayOfWeek.Wednesday; } }
}

public class WeeklyReward
{
    public WeeklyRewardPrizes Prize;
    public int Amount;
    public int TokensRequired;
    /// <summary>
    /// Seven by default. The Week3And4 entries use 14, which WorkOutNewTargetDay turns into 7 extra
    /// days.
    /// </summary>
    public int DaysToComplete = 7;
    
    /// <summary>
    /// Adds Amount to one store and copies the total to the other: PlayerData first for coins and
    /// gems, GameData first for helmets, boosts and blasts. MysteryCard has no case, so it pays
    /// nothing here.
    /// </summary>
    private void PayoutReward()
    {
        switch (Prize)
        {
            case WeeklyRewardPrizes.Coin:
                PlayerData.Coins += Amount;
                GameData.CoinsToSpend = PlayerData.Coins;
                break;
            case WeeklyRewardPrizes.Helmet:
                GameData.HelmetQuantity += Amount;
                PlayerData.Helmet = GameData.HelmetQuantity;
                break;
            case WeeklyRewardPrizes.SuperBoost:
                GameData.SuperBoostQuantity += Amount;
                PlayerData.SuperBoost = GameData.SuperBoostQuantity;
                break;
            case WeeklyRewardPrizes.BonusBlast:
                GameData.DeathRocketQuantity += Amount;
                PlayerData.DeathRocket = GameData.DeathRocketQuantity;
                break;
            case WeeklyRewardPrizes.Gems:
                PlayerData.Gems += Amount;
                GameData.GemsToSpend = PlayerData.Gems;
                break;
        }
    }

    public string GetPrizeName()
    {
        switch(Prize)
        {
            case WeeklyRewardPrizes.Coin: return "Coins";
            case WeeklyRewardPrizes.MysteryCard: return "Mystery Cards";
            case WeeklyRewardPrizes.Helmet: return "Helmets";
            case WeeklyRewardPrizes.SuperBoost: return "Super Boosts";
            case WeeklyRewardPrizes.BonusBlast: return "Bonus Blasts";
            case WeeklyRewardPrizes.Gems: return "Gems";
            default: return string.Empty;
        }
    }
}

public class WeeklyRewardDefinitions
{
    /// <summary>
    /// 18 is 3 tables of 6 entries, the full range GetRewardForWeek can index.
    /// </summary>
    private int rewardsInLoop = 18;
    public int RewardsInLoop { get { return rewardsInLoop; } }

    private int numberOfWeekTypes = 3;
    public int NumberOfWeekTypes { get { return numberOfWeekTypes; } }

    public WeeklyReward[] Week1 = new WeeklyReward[]
    {   new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.Coin,
            Amount = 2500,
            TokensRequired = 10,
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.Gems,
            Amount = 2,
            TokensRequired = 10,
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.MysteryCard,
            Amount = 3,
            TokensRequired = 10,
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.Helmet,
            Amount = 5,
            TokensRequired = 10,
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.SuperBoost,
            Amount = 1,
            TokensRequired = 10,
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.BonusBlast,
            Amount = 1,
            TokensRequired = 10,
        }
    };

    public WeeklyReward[] Week2 = new WeeklyReward[]
    {   new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.Coin,
            Amount = 5000,
            TokensRequired = 20,
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.Gems,
            Amount = 6,
            TokensRequired = 20,
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.MysteryCard,
            Amount = 5,
            TokensRequired = 20,
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.Helmet,
            Amount = 10,
            TokensRequired = 20,
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.SuperBoost,
            Amount = 3,
            TokensRequired = 20,
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.BonusBlast,
            Amount = 3,
            TokensRequired = 20,
        }
    };

    public WeeklyReward[] Week3And4 = new WeeklyReward[]
    {   new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.Coin,
            Amount = 10000,
            TokensRequired = 40,
            DaysToComplete = 14
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.Gems,
            Amount = 10,
            TokensRequired = 40,
            DaysToComplete = 14
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.MysteryCard,
            Amount = 10,
            TokensRequired = 40,
            DaysToComplete = 14
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.Helmet,
            Amount = 20,
            TokensRequired = 40,
            DaysToComplete = 14
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.SuperBoost,
            Amount = 5,
            TokensRequired = 40,
            DaysToComplete = 14
        },
        new WeeklyReward()
        {
            Prize = WeeklyRewardPrizes.BonusBlast,
            Amount = 5,
            TokensRequired = 40,
            DaysToComplete = 14
        }
    };

    public WeeklyReward GetRewardForWeek(int week)
    {
        // week % 3 picks the table and week / 3 picks the entry, so weeks 0 to 17 rotate through
        // the tables while stepping through the entries. Example: week 7 gives 7 % 3 = 1 and 7 / 3
        // = 2, which is Week2[2], 5 mystery cards for 20 tokens. Week 17 gives Week3And4[5].
        if (week % NumberOfWeekTypes == 0) //week 1
        {
            return Week1[week / 3];
        }
        else if (week % NumberOfWeekTypes == 1)
        {
            return Week2[week / 3];
        }
        else if (week % NumberOfWeekTypes == 2)
        {
            return Week3And4[week / 3];
        }
        else
        {
            // C# % keeps the sign, so weeks -1 and -2 land here and get Week1[0]. This is the
            // entry used while weekNumber is still -1.
            return Week1[0];
        }

    }
}

public class WeeklyRewardManager
{
    public bool WeekComplete
    {
        // Stored as 1 or 0; any other stored value reads as false.
        get { return PlayerPrefs.GetInt("WeeklyRewardComplete", 0) == 1 ? true : false; }
        set { PlayerPrefs.SetInt("WeeklyRewardComplete", value ? 1 : 0); }
    }

    public int TokensCollected
    {
        get { return PlayerPrefs.GetInt("WeeklyRewardTokens", 0); }
        set
        {
            // Reads the requirement of whatever week weekNumber holds at the moment of the write.
            var tokensRequired = definitions.GetRewardForWeek(weekNumber).TokensRequired;
            // Values above the requirement are dropped without saving, so the count stops at the
            // requirement. Example with 20 required: writing 20 saves it, shows the completion
            // notice and sets WeekComplete, while writing 21 leaves 20 stored. Writing 20 again
            // shows the notice again.
            if (value <= tokensRequired)
            {
                if (value == tokensRequired)
                {
                    AwardPopdown.Instance.ShowNotification("每周狩猎完成", string.Empty);
                    WeekComplete = true;
                }
                PlayerPrefs.SetInt("WeeklyRewardTokens", value);
            }
        }
    }

    public WeeklyRewardDefinitions definitions;

    /// <summary>
    /// -1 means no week has started yet; the first CheckForNextDay raises it to 0.
    /// </summary>
    public int weekNumber = -1;
    /// <summary>
    /// Stays at DateTime.MinValue when no deadline is stored, so the first Load always starts a new
    /// week.
    /// </summary>
    DateTime targetDay;
    public static WeeklyRewardManager Instance;

    /// <summary>
    /// definitions must exist before Load, because Load can write TokensCollected and its setter
    /// reads definitions. The TimeSpan from GetTimeRemaining is thrown away; that call only
    /// rechecks the deadline.
    /// </summary>
    public WeeklyRewardManager()
    {
        WeeklyRewardManager.Instance = this;
        definitions = new WeeklyRewardDefinitions();
        Load();
        GetTimeRemaining();
    }

    private void Load()
    {
        weekNumber = PlayerPrefs.GetInt("WeeklyRewardWeekNumber", -1);
        if (PlayerPrefs.HasKey("WeeklyRewardTargetDay"))
        {
            // Save writes and this parses with the invariant culture, so the two formats match
            // whatever the device's language or region.
            targetDay = DateTime.Parse(PlayerPrefs.GetString("WeeklyRewardTargetDay", string.Empty), CultureInfo.InvariantCulture);
        }

        CheckForNextDay();
    }

    public Action NewWeek;

    float previousSecond;

    private void CheckForNextDay()
    {
        // Update Weekly Rewards
        if (DateTime.Now > targetDay)
        {
            // Reset before weekNumber advances, so the setter checks the old week's requirement. 0
            // is always stored, since every listed requirement is above it.
            TokensCollected = 0;
            weekNumber++;
            // Wraps after the last entry: 17 + 1 = 18, and 18 % 18 = 0.
            weekNumber = weekNumber % definitions.RewardsInLoop;
            // The new deadline is worked out from today, so after a long absence one call moves
            // weekNumber forward by one only.
            WorkOutNewTargetDay();
            WeekComplete = false;
            if (NewWeek != null) NewWeek();
        }
    }

    public WeeklyReward GetRewardForWeek(int week)
    {
        return definitions.GetRewardForWeek(week);
    }

    private void WorkOutNewTargetDay()
    {
        var today = DateTime.Today;

        // Uses the already advanced weekNumber: 0 extra days for seven-day entries, 7 for
        // Week3And4 entries.
        var extraDays = definitions.GetRewardForWeek(weekNumber).DaysToComplete - 7;

        // DayOfWeek numbers Sunday as 0, so this counts days to the coming Sunday, and gives 0
        // when today is Sunday. Example: on a Wednesday (3), (-3 + 7) % 7 = 4, and adding 7 extra
        // days for a Week3And4 entry gives 11.
        int daysUntilTargetDay = ((-(int)today.DayOfWeek + 7) % 7) + extraDays;
        var nextDay = today.AddDays(daysUntilTargetDay);
        TimeSpan endOfDay = new TimeSpan(23, 59, 59);

        // The deadline is the last second of that day, 23:59:59 local time.
        targetDay = nextDay.Date + endOfDay;
        Save();
    }

    public TimeSpan GetTimeRemaining()
    {
        // Taken before CheckForNextDay, so just after a deadline the result is negative even
        // though a new week has started.
        var timeRemaining = targetDay - DateTime.Now;
        CheckForNextDay();
        return timeRemaining;
    }

    public void Save()
    {
        PlayerPrefs.SetString("WeeklyRewardTargetDay", targetDay.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt("WeeklyRewardWeekNumber", weekNumber);
        // Writes all pending PlayerPrefs changes to disk, including the token and completion
        // values set earlier.
        PlayerPrefs.Save();
    }
}
