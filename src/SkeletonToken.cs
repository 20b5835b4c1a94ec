/// <summary>
/// Halloween pumpkins picked up in runs: 30 unlock character ID 16 (Skeleton).
/// </summary>
public class SkeletonToken : Tokens
{
	public static SkeletonToken Instance;

	const string TOKEN_CAN_RECEIVE = "SkeletonTokensCanReceive";
	const string TOKEN_AMOUNT = "SkeletonTokens";

	/// <summary>
	/// Each construction reassigns Instance, so the static field holds the most recently built
	/// SkeletonToken.
	/// </summary>
	public SkeletonToken()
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
			return TokenType.SKELETON;
		}
	}

	public override void MaxedOut()
	{
		// Clearing CanReceive first makes TokenRewards weigh this token at 0, so a finished set is
		// not dealt again in later draws.
		CanReceive = false;
		CharacterData.GetDataForID(BMXCharacterBikeIds.SKELETON).Unlock(0);
	}
}
