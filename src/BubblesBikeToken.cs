/// <summary>
/// Token type for bubbles bike tokens, with its own storage key names and MaxTokens of 250.
/// MaxedOut stops further receiving, unlocks the monkey bike and increments its unlock achievement.
/// Each construction replaces the static Instance.
/// </summary>
public class BubblesBikeToken : Tokens
{
	public static BubblesBikeToken Instance;
	const string TOKEN_CAN_RECEIVE = "BubblesBikeTokensCanReceive";
	const string TOKEN_AMOUNT = "BubblesBikeTokens";

	public BubblesBikeToken()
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
			return 250;
		}
	}

	public override TokenType Token
	{
		get
		{
			return TokenType.BUBBLES_BIKE;
		}
	}

	public override void MaxedOut()
	{
		CanReceive = false;
		BikeData.GetDataForID(BMXCharacterBikeIds.MONKEY_BIKE).Unlock();
		PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UnlockChimpizza, 1);
	}
}
