/*
 * Draws random card rewards from one of four weighted tables and token rewards from a fifth. The
 * card table is chosen by two switches: whether any token entry still has a positive Chance, and
 * the BonusDay flag. GetRandomFromWeightedList.GetRandomItem makes the pick, and the result is
 * cast with as, so an item of another type comes back as null. The constructor publishes the
 * instance through the static Instance field.
 */
using UnityEngine;

public class CardRewardsManager
{
	/// <summary>
	/// Each new manager replaces the previous one in Instance.
	/// </summary>
	public CardRewardsManager() { CardRewardsManager.Instance = this; }

	public static CardRewardsManager Instance;
	/// <summary>
	/// Starts false and is read again on every GetRandomCardReward call, so changing BonusDay
	/// affects only later draws.
	/// </summary>
	private bool bonusDay;
	public bool BonusDay
	{
		get => this.bonusDay;
		set { this.bonusDay = value; }
	}
	/// <summary>
	/// Weights add up to exactly 100: coins 33.76, gems 1.75, head starts 1.75, bonus blasts 1.75,
	/// helmets 11.5 and characterToken 49.49.
	/// </summary>
	private CardRewards[] cardRewards = new CardRewards[]
	{
		new CardRewards(CardRewards.RewardType.coins250k, 0.01f),
		new CardRewards(CardRewards.RewardType.coins10k, 0.25f),
		new CardRewards(CardRewards.RewardType.coins5k, 0.5f),
		new CardRewards(CardRewards.RewardType.coins2k, 1f),
		new CardRewards(CardRewards.RewardType.coins1k, 3f),
		new CardRewards(CardRewards.RewardType.coins500, 8f),
		new CardRewards(CardRewards.RewardType.coins400, 5f),
		new CardRewards(CardRewards.RewardType.coins300, 8f),
		new CardRewards(CardRewards.RewardType.coins200, 8f),
		new CardRewards(CardRewards.RewardType.gems5, 0.25f),
		new CardRewards(CardRewards.RewardType.gems2, 0.5f),
		new CardRewards(CardRewards.RewardType.gems1, 1f),
		new CardRewards(CardRewards.RewardType.headStart5, 0.25f),
		new CardRewards(CardRewards.RewardType.headStart3, 0.5f),
		new CardRewards(CardRewards.RewardType.headStart1, 1f),
		new CardRewards(CardRewards.RewardType.bonusBlast5, 0.25f),
		new CardRewards(CardRewards.RewardType.bonusBlast3, 0.5f),
		new CardRewards(CardRewards.RewardType.bonusBlast1, 1f),
		new CardRewards(CardRewards.RewardType.helmets10, 0.5f),
		new CardRewards(CardRewards.RewardType.helmets5, 1f),
		new CardRewards(CardRewards.RewardType.helmets3, 2f),
		new CardRewards(CardRewards.RewardType.helmets2, 3f),
		new CardRewards(CardRewards.RewardType.helmets1, 5f),
		new CardRewards(CardRewards.RewardType.characterToken, 49.49f)
	};
	/// <summary>
	/// Used when no token can be won, so characterToken is absent. Its share goes to the other
	/// entries, mostly helmets1 at 29.25, and the total is still 100.
	/// </summary>
	private CardRewards[] cardRewardsNoTokens = new CardRewards[]
	{
		new CardRewards(CardRewards.RewardType.coins250k, 0.01f),
		new CardRewards(CardRewards.RewardType.coins10k, 1f),
		new CardRewards(CardRewards.RewardType.coins5k, 1f),
		new CardRewards(CardRewards.RewardType.coins2k, 2f),
		new CardRewards(CardRewards.RewardType.coins1k, 5f),
		new CardRewards(CardRewards.RewardType.coins500, 10f),
		new CardRewards(CardRewards.RewardType.coins400, 10f),
		new CardRewards(CardRewards.RewardType.coins300, 10f),
		new CardRewards(CardRewards.RewardType.coins200, 10f),
		new CardRewards(CardRewards.RewardType.gems5, 0.5f),
		new CardRewards(CardRewards.RewardType.gems2, 0.75f),
		new CardRewards(CardRewards.RewardType.gems1, 1f),
		new CardRewards(CardRewards.RewardType.headStart5, 0.25f),
		new CardRewards(CardRewards.RewardType.headStart3, 0.99f),
		new CardRewards(CardRewards.RewardType.headStart1, 1f),
		new CardRewards(CardRewards.RewardType.bonusBlast5, 0.25f),
		new CardRewards(CardRewards.RewardType.bonusBlast3, 0.5f),
		new CardRewards(CardRewards.RewardType.bonusBlast1, 1f),
		new CardRewards(CardRewards.RewardType.helmets10, 0.5f),
		new CardRewards(CardRewards.RewardType.helmets5, 2f),
		new CardRewards(CardRewards.RewardType.helmets3, 3f),
		new CardRewards(CardRewards.RewardType.helmets2, 10f),
		new CardRewards(CardRewards.RewardType.helmets1, 29.25f)
	};
	/// <summary>
	/// Matches cardRewards except that coins250k rises from 0.01 to 0.04 and characterToken falls
	/// from 49.49 to 49.46, so the total stays 100.
	/// </summary>
	private CardRewards[] cardRewardsBonusDay = new CardRewards[]
	{
		new CardRewards(CardRewards.RewardType.coins250k, 0.04f),
		new CardRewards(CardRewards.RewardType.coins10k, 0.25f),
		new CardRewards(CardRewards.RewardType.coins5k, 0.5f),
		new CardRewards(CardRewards.RewardType.coins2k, 1f),
		new CardRewards(CardRewards.RewardType.coins1k, 3f),
		new CardRewards(CardRewards.RewardType.coins500, 8f),
		new CardRewards(CardRewards.RewardType.coins400, 5f),
		new CardRewards(CardRewards.RewardType.coins300, 8f),
		new CardRewards(CardRewards.RewardType.coins200, 8f),
		new CardRewards(CardRewards.RewardType.gems5, 0.25f),
		new CardRewards(CardRewards.RewardType.gems2, 0.5f),
		new CardRewards(CardRewards.RewardType.gems1, 1f),
		new CardRewards(CardRewards.RewardType.headStart5, 0.25f),
		new CardRewards(CardRewards.RewardType.headStart3, 0.5f),
		new CardRewards(CardRewards.RewardType.headStart1, 1f),
		new CardRewards(CardRewards.RewardType.bonusBlast5, 0.25f),
		new CardRewards(CardRewards.RewardType.bonusBlast3, 0.5f),
		new CardRewards(CardRewards.RewardType.bonusBlast1, 1f),
		new CardRewards(CardRewards.RewardType.helmets10, 0.5f),
		new CardRewards(CardRewards.RewardType.helmets5, 1f),
		new CardRewards(CardRewards.RewardType.helmets3, 2f),
		new CardRewards(CardRewards.RewardType.helmets2, 3f),
		new CardRewards(CardRewards.RewardType.helmets1, 5f),
		new CardRewards(CardRewards.RewardType.characterToken, 49.46f)
	};
	/// <summary>
	/// Bonus-day form of cardRewardsNoTokens: coins250k goes from 0.01 to 0.04 and helmets1 from
	/// 29.25 to 29.22, so the total stays 100.
	/// </summary>
	private CardRewards[] cardRewardsNoTokensBonusDay = new CardRewards[]
	{
		new CardRewards(CardRewards.RewardType.coins250k, 0.04f),
		new CardRewards(CardRewards.RewardType.coins10k, 1f),
		new CardRewards(CardRewards.RewardType.coins5k, 1f),
		new CardRewards(CardRewards.RewardType.coins2k,	 2f),
		new CardRewards(CardRewards.RewardType.coins1k, 5f),
		new CardRewards(CardRewards.RewardType.coins500, 10f),
		new CardRewards(CardRewards.RewardType.coins400, 10f),
		new CardRewards(CardRewards.RewardType.coins300, 10f),
		new CardRewards(CardRewards.RewardType.coins200, 10f),
		new CardRewards(CardRewards.RewardType.gems5, 0.5f),
		new CardRewards(CardRewards.RewardType.gems2, 0.75f),
		new CardRewards(CardRewards.RewardType.gems1, 1f),
		new CardRewards(CardRewards.RewardType.headStart5, 0.25f),
		new CardRewards(CardRewards.RewardType.headStart3, 0.99f),
		new CardRewards(CardRewards.RewardType.headStart1, 1f),
		new CardRewards(CardRewards.RewardType.bonusBlast5, 0.25f),
		new CardRewards(CardRewards.RewardType.bonusBlast3, 0.5f),
		new CardRewards(CardRewards.RewardType.bonusBlast1, 1f),
		new CardRewards(CardRewards.RewardType.helmets10, 0.5f),
		new CardRewards(CardRewards.RewardType.helmets5, 2f),
		new CardRewards(CardRewards.RewardType.helmets3, 3f),
		new CardRewards(CardRewards.RewardType.helmets2, 10f),
		new CardRewards(CardRewards.RewardType.helmets1, 29.22f)
	};
	/// <summary>
	/// Weights add up to 105: CoreyToken has 100 and five other tokens have 1 each. The last three
	/// entries are 0, so CanGetToken ignores them. With these starting values CanGetToken returns
	/// true.
	/// </summary>
	private TokenRewards[] characterBikeTokens = new TokenRewards[]
	{
		new TokenRewards(new EricaToken(), 1f),
		new TokenRewards(new CoreyToken(), 100f),
		new TokenRewards(new BubblesToken(), 1f),
		new TokenRewards(new EricaBikeToken(), 1f),
		new TokenRewards(new CoreyBikeToken(), 1f),
		new TokenRewards(new BubblesBikeToken(), 1f),
		new TokenRewards(new SantaToken(), 0f),
		new TokenRewards(new SkeletonToken(), 0f),
		new TokenRewards(new CowboyToken(), 0f)
	};

	/// <summary>
	/// True if at least one token with a weight in the draw can still be received; an empty token
	/// list gives false.
	/// </summary>
	private bool CanGetToken()
	{
		bool canGetToken = false;
		foreach (TokenRewards tokenReward in this.characterBikeTokens)
		{
			// The loop does not stop at the first match; one positive Chance is enough.
			if (tokenReward.Chance > 0f)
			{
				canGetToken = true;
			}
		}
		return canGetToken;
	}

	public CardRewards GetRandomCardReward()
	{
		CardRewards result;
		// The token tables are used only while some token with a weight is receivable. Otherwise a
		// card cannot land on characterToken.
		if (CanGetToken())
		{
			// BonusDay only picks within a pair of tables; it has no effect on the token check
			// above.
			if (!this.bonusDay)
			{
				result = (GetRandomFromWeightedList.GetRandomItem(this.cardRewards) as CardRewards);
			}
			else
			{
				result = (GetRandomFromWeightedList.GetRandomItem(this.cardRewardsBonusDay) as CardRewards);
			}
		}
		else if (!this.bonusDay)
		{
			result = (GetRandomFromWeightedList.GetRandomItem(this.cardRewardsNoTokens) as CardRewards);
		}
		else
		{
			result = (GetRandomFromWeightedList.GetRandomItem(this.cardRewardsNoTokensBonusDay) as CardRewards);
		}
		return result;
	}
	/// <summary>
	/// Ignores BonusDay and draws from characterBikeTokens with its current weights, where
	/// CoreyToken starts at 100 out of 105.
	/// </summary>
	public TokenRewards GetRandomTokenReward()
	{
		return GetRandomFromWeightedList.GetRandomItem(this.characterBikeTokens) as TokenRewards;
	}
}
