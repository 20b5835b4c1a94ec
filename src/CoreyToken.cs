/// <summary>
/// Collecting 50 tokens unlocks character ID 11 (Corey). No achievement is named for it.
/// </summary>
public class CoreyToken : Tokens
{
	public static CoreyToken Instance;

	const string TOKEN_CAN_RECEIVE = "CoreyTokensCanReceive";
	const string TOKEN_AMOUNT = "CoreyTokens";

	/// <summary>
	/// Each construction overwrites Instance, so it refers to the most recently built token.
	/// </summary>
	public CoreyToken()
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
			return 50;
		}
	}

	public override TokenType Token
	{
		get
		{
			return TokenType.COREY;
		}
	}

	public override void MaxedOut()
	{
		CanReceive = false;
		CharacterData.GetDataForID(BMXCharacterBikeIds.COREY).Unlock(0);
	}
}
