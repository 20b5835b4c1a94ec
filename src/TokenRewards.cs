/// <summary>
/// One entry of the character and bike token weight table: the token and its weight.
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
			return m_Chance;
		}
	}
}
