/// <summary>
/// Token type for bubbles tokens, with its own storage key names and a cap of 500. MaxedOut stops
/// further receiving, unlocks the monkey character and increments the Bubbles unlock achievement.
/// Each construction replaces the static Instance.
/// </summary>
public class BubblesToken : Tokens
{
	public static BubblesToken Instance;
	const string TOKEN_CAN_RECEIVE = "BubblesTokensCanReceive";
	const string TOKEN_AMOUNT = "BubblesTokens";

	public BubblesToken()
	{
		Instance = this;
	}

	public override string TokenCanReceive()
	{
		return TOKEN_CAN_RECEIVE;
	}

	public override string TokenAmount()
	{
		return TOKEN_AMOUNT;
	}

	public override int MaxTokens
	{
		get
		{
			return 500;
		}
	}

	public override TokenType Token
	{
		get
		{
			return TokenType.BUBBLES;
		}
	}

	public override void MaxedOut()
	{
		CanReceive = false;
		CharacterData.GetDataForID(BMXCharacterBikeIds.MONKEY).Unlock(0);
		PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UnlockBubbles, 1);
	}
}
