/// <summary>
/// One entry of a mystery card weight table: the reward and its weight.
/// </summary>
public class CardRewards : WeightedInterface
{
	public enum RewardType
	{
		coins200,
		coins300,
		coins400,
		coins500,
		coins1k,
		coins2k,
		coins5k,
		coins10k,
		coins250k,
		gems1,
		gems2,
		gems5,
		headStart1,
		headStart3,
		headStart5,
		bonusBlast1,
		bonusBlast3,
		bonusBlast5,
		helmets1,
		helmets2,
		helmets3,
		helmets5,
		helmets10,
		characterToken
	}

	public RewardType Reward;
	private float m_Chance;

	public CardRewards(RewardType reward, float chance)
	{
		Reward = reward;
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
