/// <summary>
/// Christmas presents picked up in runs: 30 unlock character ID 15 (Santa).
/// </summary>
public class SantaToken : Tokens
{
	/// <summary>
	/// Each new SantaToken overwrites this field, so it always refers to the one built last.
	/// </summary>
	public static SantaToken Instance;

	const string TOKEN_CAN_RECEIVE = "SantaTokensCanReceive";
	const string TOKEN_AMOUNT = "SantaTokens";

	public SantaToken()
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
			return TokenType.SANTA;
		}
	}

	public override void MaxedOut()
	{
		// With CanReceive false, TokenRewards.Chance returns 0 for this token, so later draws deal
		// other tokens.
		CanReceive = false;
		CharacterData.GetDataForID(BMXCharacterBikeIds.SANTA).Unlock(0);
	}
}
