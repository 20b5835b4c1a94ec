/// <summary>
/// One entry of the character and bike token weight table: the token and its weight, which is 0
/// once the token can no longer be received (its set is complete), so the draw deals the others.
/// </summary>
public class TokenRewards : WeightedInterface
{
	public Tokens token;
	private float m_Chance;

	public TokenRewards(Tokens token, float chance)
	{
		this.token = token;
		m_Chance = chance;
	}

	public float Chance
	{
		get
		{
			return token.CanReceive ? m_Chance : 0f;
		}
	}
}
