/// <summary>
/// Cowboy badges picked up in runs: 30 unlock character ID 19 (Cowboy).
/// </summary>
public class CowboyToken : Tokens
{
	/// <summary>
	/// Set by each constructor call, so it holds the most recently made CowboyToken.
	/// </summary>
	public static CowboyToken Instance;

	/// <summary>
	/// Key names handed out by TokenCanReceive and TokenAmount below.
	/// </summary>
	const string TOKEN_CAN_RECEIVE = "CowboyTokensCanReceive";
	const string TOKEN_AMOUNT = "CowboyTokens";

	public CowboyToken()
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
			return 30;
		}
	}

	public override TokenType Token
	{
		get
		{
			return TokenType.COWBOY;
		}
	}

	public override void MaxedOut()
	{
		// CanReceive is cleared first, marking the collection finished before the COWBOY character
		// is unlocked.
		CanReceive = false;
		CharacterData.GetDataForID(BMXCharacterBikeIds.COWBOY).Unlock(0);
	}
}
