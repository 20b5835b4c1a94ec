/*
 * Grants rewards from a table of daily prize entries. Each DayData pairs a bit-flag set of prizes
 * with a coin amount, and AwardPrizes tests every flag on its own, so one entry can grant several
 * rewards at once. Coins and gems go straight to PlayerData. Helmets, super boosts and death
 * rockets are added to the GameData counts first and then copied into PlayerData.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyTaskPrizes
{
    /// <summary>
    /// Flags are checked one by one in a fixed order, so an entry with Coin | GemOne and 500 adds
    /// 500 coins and 1 gem. CoinAmount is read only when the Coin bit is set.
    /// </summary>
    public static void AwardPrizes(DayData prize)
    {
        if ((prize.Prizes & Prizes.Coin) == Prizes.Coin)
            PlayerData.Coins += prize.CoinAmount;

        if ((prize.Prizes & Prizes.GemOne) == Prizes.GemOne)
            PlayerData.Gems += 1;

        if ((prize.Prizes & Prizes.GemTwo) == Prizes.GemTwo)
            PlayerData.Gems += 2;

        if ((prize.Prizes & Prizes.GemThree) == Prizes.GemThree)
            PlayerData.Gems += 3;

        if ((prize.Prizes & Prizes.GemFive) == Prizes.GemFive)
            PlayerData.Gems += 5;

        if ((prize.Prizes & Prizes.DeathRocked) == Prizes.DeathRocked)
        {
            // The GameData count is raised first and its new total is copied to PlayerData, so
            // both hold the same value afterwards.
            GameData.DeathRocketQuantity += 1;
            PlayerData.DeathRocket = GameData.DeathRocketQuantity;
        }

        if ((prize.Prizes & Prizes.HelicopterTwo) == Prizes.HelicopterTwo)
        {
            GameData.SuperBoostQuantity += 2;
            PlayerData.SuperBoost = GameData.SuperBoostQuantity;
        }

        if ((prize.Prizes & Prizes.HelicopterThree) == Prizes.HelicopterThree)
        {
            GameData.SuperBoostQuantity += 3;
            PlayerData.SuperBoost = GameData.SuperBoostQuantity;
        }

        if ((prize.Prizes & Prizes.HelmetThree) == Prizes.HelmetThree)
        {
            GameData.HelmetQuantity += 3;
            PlayerData.Helmet = GameData.HelmetQuantity;
        }

        if ((prize.Prizes & Prizes.HelmetFive) == Prizes.HelmetFive)
        {
            GameData.HelmetQuantity += 5;
            PlayerData.Helmet = GameData.HelmetQuantity;
        }

        if ((prize.Prizes & Prizes.MysteryCard) == Prizes.MysteryCard)
        {
            // Only a flag is set here, and no count is added to.
            GameData.GotMysteryBoxThisRun = true;
        }
    }

    /// <summary>
    /// Each value is a distinct bit, so values combine with |. For Coin | GemFive the value is 1 |
    /// 16 = 17, and 17 &amp; 16 == 16 makes the GemFive test true.
    /// </summary>
    [System.Flags]
    public enum Prizes { None = 0, Coin = 1, GemOne = 1 << 1, GemTwo = 1 << 2, GemThree = 1 << 3, GemFive = 1 << 4, MysteryCard = 1 << 5, HelmetThree = 1 << 6, HelmetFive = 1 << 7, DeathRocked = 1 << 8, HelicopterTwo = 1 << 9, HelicopterThree = 1 << 10 }

    public class DayData
    {
        public Prizes Prizes;
        public int CoinAmount;

        public DayData(Prizes Prizes, int CoinAmount)
        {
            this.Prizes = Prizes;
            this.CoinAmount = CoinAmount;
        }
    }

    /// <summary>
    /// Holds thirty entries. Entries without the Coin flag carry an amount of 0, which AwardPrizes
    /// would not read anyway.
    /// </summary>
    public static List<DayData> DayDataList = new List<DayData>
    {
        new DayData(Prizes.Coin, 300),
        new DayData(Prizes.Coin, 350),
        new DayData(Prizes.Coin, 400),
        new DayData(Prizes.Coin | Prizes.GemOne, 500),
        new DayData(Prizes.Coin , 600),
        new DayData(Prizes.MysteryCard, 0),
        new DayData(Prizes.Coin, 650),
        new DayData(Prizes.HelmetThree, 0),
        new DayData(Prizes.Coin, 700),
        new DayData(Prizes.GemOne, 0),
        new DayData(Prizes.Coin, 750),
        new DayData(Prizes.Coin | Prizes.GemOne, 750),
        new DayData(Prizes.DeathRocked, 0),
        new DayData(Prizes.Coin, 850),
        new DayData(Prizes.HelmetThree, 0),
        new DayData(Prizes.Coin | Prizes.GemOne, 1000),
        new DayData(Prizes.Coin | Prizes.MysteryCard, 1050),
        new DayData(Prizes.HelmetFive, 0),
        new DayData(Prizes.Coin, 1100),
        new DayData(Prizes.Coin | Prizes.GemTwo, 1150),
        new DayData(Prizes.Coin, 1200),
        new DayData(Prizes.HelicopterTwo, 0),
        new DayData(Prizes.Coin, 1250),
        new DayData(Prizes.Coin | Prizes.HelmetFive, 1300),
        new DayData(Prizes.Coin, 1350),
        new DayData(Prizes.GemThree, 0),
        new DayData(Prizes.Coin, 1400),
        new DayData(Prizes.Coin | Prizes.HelicopterThree, 1450),
        new DayData(Prizes.Coin, 1500),
        new DayData(Prizes.Coin | Prizes.GemFive, 2000)
    };
}
