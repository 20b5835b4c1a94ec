/*
 * A Tokens subclass that supplies two key strings, a cap of 25 and its TokenType. On MaxedOut it
 * stops further tokens, unlocks a bike and advances an achievement by 1.
 */
using UnityEngine;

public class EricaBikeToken : Tokens
{
    public EricaBikeToken()
    {
        // Each construction overwrites the static Instance, so it refers to the most recently
        // created object.
        Instance = this;
    }

    const string TOKEN_CAN_RECEIVE = "EricaBikeTokensCanReceive";
    const string TOKEN_AMOUNT = "EricaBikeTokens";

    public static EricaBikeToken Instance;

    public override string TokenCanReceive()
    {
        return TOKEN_CAN_RECEIVE;
    }
    public override string TokenAmount()
    {
        return TOKEN_AMOUNT;
    }
    public override int MaxTokens { get { return 25; } }
    public override TokenType Token { get { return TokenType.ERICA_BIKE; } }

    public override void MaxedOut()
    {
        CanReceive = false;

        BikeData.GetDataForID(BMXCharacterBikeIds.ERICA_BIKE).Unlock();
        PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UnlockDiva, 1);
    }
}
