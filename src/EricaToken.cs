/*
 * A Tokens subclass that supplies two key strings, a cap of 50 and its TokenType. On MaxedOut it
 * stops further tokens, unlocks a character with Unlock(0) and advances an achievement by 1.
 */
using UnityEngine;

public class EricaToken : Tokens
{
    public EricaToken()
    {
        // Each construction overwrites the static Instance, so it refers to the newest object.
        Instance = this;
    }

    const string TOKEN_CAN_RECEIVE = "EricaTokensCanReceive";
    const string TOKEN_AMOUNT = "EricaTokens";

    public static EricaToken Instance;

    public override string TokenCanReceive()
    {
        return TOKEN_CAN_RECEIVE;
    }
    public override string TokenAmount()
    {
        return TOKEN_AMOUNT;
    }
    public override int MaxTokens { get { return 50; } }
    public override TokenType Token { get { return TokenType.ERICA; } }

    public override void MaxedOut()
    {
        CanReceive = false;

        CharacterData.GetDataForID(BMXCharacterBikeIds.ERICA).Unlock(0);
        PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UnlockErica, 1);
    }
}
