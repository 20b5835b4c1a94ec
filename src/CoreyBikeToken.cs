/// <summary>
/// Collecting 25 tokens unlocks bike ID 11 (Corey's bike). No achievement is named for it.
/// </summary>
public class CoreyBikeToken : Tokens
{
	public static CoreyBikeToken Instance;

	const string TOKEN_CAN_RECEIVE = "CoreyBikeTokensCanReceive";
	const string TOKEN_AMOUNT = "CoreyBikeTokens";

	/// <summary>
	/// Each construction overwrites Instance, so it refers to the most recently built token.
	/// </summary>
	public CoreyBikeToken()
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
			return 25;
		}
	}

	public override TokenType Token
	{
		get
		{
			return TokenType.COREY_BIKE;
		}
	}

	public override void MaxedOut()
	{
		CanReceive = false;
		BikeData.GetDataForID(BMXCharacterBikeIds.COREY_BIKE).Unlock();
	}
}
