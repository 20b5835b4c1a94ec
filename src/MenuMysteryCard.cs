/*
 * Runs the mystery card menu, where the player picks one of three face-down cards and wins a
 * random reward. Show resets the cards and deals them one at a time. A card button then grants the
 * reward through MysteryCard.SetSpriteAndTextForReward, flips that card and offers a video that
 * grants the same reward once more. The pick is kept in previousReward and in the static
 * previousToken so the doubler can repeat it. Closing waits out the hide. If a token grant left a
 * character unlocked, closing opens the unlock screen instead of a plain pop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuMysteryCard : IMenu
{
	/// <summary>
	/// Filled in order from strs in Awake; it must hold no more entries than strs, which has seven,
	/// or the loop in InitTextByLanguage indexes past the end.
	/// </summary>
	public tk2dTextMesh[] texts;

	/// <summary>
	/// Static, so one value is shared by every instance and kept between showings; each token grant
	/// gives 1 + this value tokens.
	/// </summary>
	private static int tokenMod;

	/// <summary>
	/// Created in Start; draws the random card reward on each pick and, for token cards, the random
	/// token.
	/// </summary>
	private CardRewardsManager cardRewardsManager;
	public GameObject Starburst;
	public tk2dUIItem TapToContinue;

	/// <summary>
	/// Indexed 0 to 2 throughout Show, ShowCards, ResetForAnimation and the button handlers, so it
	/// needs at least three entries.
	/// </summary>
	public MysteryCard[] Cards;

	public tk2dUIItem CardButton0;
	public tk2dUIItem CardButton1;
	public tk2dUIItem CardButton2;

	public tk2dUIItem DoubleReward;

	public GameObject Holder;

	public GameObject ChooseACard;
	public GameObject YouWon;

	/// <summary>
	/// Set by whichever card is picked and read by GetCardRewardForDoubler, so the video grants the
	/// same reward type the card showed.
	/// </summary>
	private CardRewards previousReward;
	/// <summary>
	/// Static; set in GetTokenType when a card yields a character token and read by the doubler's
	/// token case.
	/// </summary>
	public static TokenRewards previousToken;

	public tk2dTextMesh PrizeText;
	public tk2dTextMesh PrizeTextBack;

	/// <summary>
	/// Raised when a token grant leaves the token unable to receive more. Show clears it, and
	/// BackButtonOnClick reads it to choose between the unlock screen and a plain pop, then clears
	/// it.
	/// </summary>
	[HideInInspector]
	public static bool UnlockedCharacter = false;
	public static Tokens.TokenType UnlockedCharacterType;

	/// <summary>
	/// Parent local positions captured once in Start. ResetForAnimation restores them, so a card
	/// tweened to the center in an earlier showing starts back in its slot.
	/// </summary>
	private Vector3 initialCard0Position;
	private Vector3 initialCard1Position;
	private Vector3 initialCard2Position;

	/// <summary>
	/// True while AnimatedShow or AnimatedHide is waiting; BackButtonOnClick will not start a hide
	/// while it is set.
	/// </summary>
	private bool isAnimating;
	/// <summary>
	/// Gate for the three card buttons. It stays false until ShowCards has dealt all three cards
	/// and turns false again as soon as one is picked, so one card per showing can be chosen.
	/// </summary>
	private bool canClick;
	private bool isShowing;

    /// <summary>
    /// Assigned to texts by index in Awake; the order here must match the order of the texts array.
    /// </summary>
    string[] strs = new string[] {
		"神秘卡片!",
		"观看视频 奖励加倍",
		"观看视频 奖励加倍",
		"点击",
		"开始",
		"选择一个卡片!",
		"选择一个卡片!"
    };

    /// <summary>
    /// Local position that the picked card's parent is tweened to.
    /// </summary>
    private Vector3 CenterCardPosition = new Vector3(56.22629f, -1.649f, -0.2906048f);

    /// <summary>
    /// Runs before Start, so the labels are set before any showing.
    /// </summary>
    private void Awake()
    {
        InitTextByLanguage();
    }
    void InitTextByLanguage()
    {
        int count = texts.Length;
        for (int i = 0; i < count; ++i)
        {
            texts[i].text = strs[i];
        }
    }

    public static int TokenMod
	{
		get
		{
			return tokenMod;
		}
		set
		{
			tokenMod = value;
		}
	}

	/// <summary>
	/// Wires the buttons and the ad callback, records the card slots and creates the reward
	/// manager. ResetForAnimation restores cards to the slots recorded here.
	/// </summary>
	void Start ()
	{
		this.CardButton0.OnClick += CardButton0OnClick;
		this.CardButton1.OnClick += CardButton1OnClick;
		this.CardButton2.OnClick += CardButton2OnClick;

		this.TapToContinue.OnClick += TapToContinueOnClick;
		this.DoubleReward.OnClick += DoubleRewardOnClick;

		this.initialCard0Position = this.Cards[0].Card.transform.parent.localPosition;
		this.initialCard1Position = this.Cards[1].Card.transform.parent.localPosition;
		this.initialCard2Position = this.Cards[2].Card.transform.parent.localPosition;

		this.cardRewardsManager = new CardRewardsManager();
		// Every watched video raises VideoShown, which checks the placement name, so videos from
		// other placements do nothing here.
		PluginInterface.UnityAdsInstance.OnVideoWatched += VideoShown;
	}

	public override void Show()
	{
		base.Show();

		this.TapToContinue.gameObject.SetActive(false);
		// Cleared so a flag left from an earlier showing cannot send this close to the unlock
		// screen.
		MenuMysteryCard.UnlockedCharacter = false;

		this.ResetForAnimation();

		this.ChooseACard.SetActive(true);
		this.YouWon.SetActive(false);
		this.DoubleReward.gameObject.SetActive(false);

		this.Starburst.GetComponent<Animation>().Play("Start");
		this.Starburst.GetComponent<Animation>().PlayQueued("Spin");

		// Card buttons stay inactive until ShowCards finishes.
		this.canClick = false;

		// Rewinding, playing and then setting the speed to zero holds each card's Show clip on its
		// first frame. The cards are then hidden until ShowCards activates them one by one and
		// sets the speed back to 1.
		this.Cards[0].Card.GetComponent<Animation>().Rewind("Show");
		this.Cards[1].Card.GetComponent<Animation>().Rewind("Show");
		this.Cards[2].Card.GetComponent<Animation>().Rewind("Show");
		this.Cards[0].Card.GetComponent<Animation>().Play("Show");
		this.Cards[1].Card.GetComponent<Animation>().Play("Show");
		this.Cards[2].Card.GetComponent<Animation>().Play("Show");

		this.Cards[0].Card.GetComponent<Animation>()["Show"].speed = 0.0f;
		this.Cards[1].Card.GetComponent<Animation>()["Show"].speed = 0.0f;
		this.Cards[2].Card.GetComponent<Animation>()["Show"].speed = 0.0f;
		this.Cards[0].Card.SetActive(false);
		this.Cards[1].Card.SetActive(false);
		this.Cards[2].Card.SetActive(false);

		// Timing: AnimatedShow waits 0.05 s and then 0.25 s. ShowCards then deals cards at 0, 0.3
		// and 0.6 s and enables clicks 0.3 s after the last, so picks are accepted about 1.2 s
		// after Show.
		StartCoroutine(this.AnimatedShow(delegate()
		{
			StartCoroutine(this.ShowCards());
		}));
	}

	/// <summary>
	/// Deals the cards left to right, 0.3 s apart, each with a whoosh sound; clicks open only after
	/// the third card has had 0.3 s to play.
	/// </summary>
	IEnumerator ShowCards()
	{
		this.Cards[0].Card.SetActive(true);
		this.Cards[0].Card.GetComponent<Animation>().Play("Show");
		this.Cards[0].Card.GetComponent<Animation>()["Show"].speed = 1.0f;
		GameAudioController.PlayCardWhoosh();

        yield return new WaitForSeconds(0.3f);
        GameAudioController.PlayCardWhoosh();
        this.Cards[1].Card.SetActive(true);
		this.Cards[1].Card.GetComponent<Animation>().Play("Show");
		this.Cards[1].Card.GetComponent<Animation>()["Show"].speed = 1.0f;

		yield return new WaitForSeconds(0.3f);
        GameAudioController.PlayCardWhoosh();
        this.Cards[2].Card.SetActive(true);
		this.Cards[2].Card.GetComponent<Animation>().Play("Show");
		this.Cards[2].Card.GetComponent<Animation>()["Show"].speed = 1.0f;

		yield return new WaitForSeconds(0.3f);

		this.canClick = true;
	}

	/// <summary>
	/// Keeps isAnimating set for 0.3 s in total and stops every card animation after the first 0.05
	/// s, then runs finishAction; Show passes the start of ShowCards as that action.
	/// </summary>
	IEnumerator AnimatedShow(Action finishAction)
	{
		this.isAnimating = true;

		this.ResetForAnimation();

		yield return new WaitForSeconds(0.05f);
		this.Cards[0].Card.GetComponent<Animation>().Stop();
		this.Cards[1].Card.GetComponent<Animation>().Stop();
		this.Cards[2].Card.GetComponent<Animation>().Stop();

		yield return new WaitForSeconds(0.25f);

		this.isAnimating = false;

		finishAction();
	}

	/// <summary>
	/// Restores the holder to full scale and each card to its slot; Show calls it, and AnimatedShow
	/// calls it again.
	/// </summary>
	private void ResetForAnimation()
	{
		this.Holder.transform.localScale = Vector3.one;
		this.Cards[0].Card.transform.parent.localPosition = this.initialCard0Position;
		this.Cards[1].Card.transform.parent.localPosition = this.initialCard1Position;
		this.Cards[2].Card.transform.parent.localPosition = this.initialCard2Position;
	}

	/// <summary>
	/// Only waits 0.3 s with isAnimating set, then runs finishAction; nothing is tweened here.
	/// </summary>
	public IEnumerator AnimatedHide(Action finishAction)
	{

		this.isAnimating = true;

		yield return new WaitForSeconds(0.3f);

		this.isAnimating = false;

		finishAction();
	}

	private void TapToContinueOnClick()
	{
		// Closes through the same guarded path as the back key.
		this.BackButtonOnClick();
	}

	/// <summary>
	/// Delay before TapToContinue appears; OnBackButtonPressed checks that button's visibility, so
	/// the back key stays ignored during this second too.
	/// </summary>
	IEnumerator DelayedExit()
	{
		yield return new WaitForSeconds(1.0f);
		this.TapToContinue.gameObject.SetActive(true);
	}

	/// <summary>
	/// Switches the header from the choose prompt to the won banner and offers the doubler; each
	/// card handler calls it right after the reward is granted.
	/// </summary>
	private void CardClicked()
	{
			this.ChooseACard.SetActive(false);
			this.YouWon.SetActive(true);
			this.DoubleReward.gameObject.SetActive(true);

			GameAudioController.PlayCardFlipPop();

			StartCoroutine(DelayedExit());
	}

	/// <summary>
	/// Starts the rewarded video; the second grant happens only in VideoShown, when the ad plugin
	/// reports this same placement name.
	/// </summary>
	private void DoubleRewardOnClick()
	{
        PluginInterface.UnityAdsInstance.ShowVideo("mysteryRewardDoubler", "mysteryRewardDoubler");

        // The cards are hidden at once, before the video result is known.
        this.Cards[0].Card.SetActive(false);
        this.Cards[1].Card.SetActive(false);
        this.Cards[2].Card.SetActive(false);
    }

    /// <summary>
    /// Handles every watched-video event, but only the doubler placement acts here. If a message
    /// box is already open, the event is dropped without granting anything.
    /// </summary>
    void VideoShown(string watched)
    {
        if (watched == "mysteryRewardDoubler")
        {
            if (!AVMsgBox.IsShowingDialog())
            {
                this.Cards[0].Card.SetActive(false);
                this.Cards[1].Card.SetActive(false);
                this.Cards[2].Card.SetActive(false);

                this.DoubleReward.gameObject.SetActive(false);

                // GetCardRewardForDoubler grants the reward a second time while building the
                // message, so the player ends with double. OK on the box closes the panel.
                AVMsgBox.Show("奖励 ", "祝贺你赢得了 " + GetCardRewardForDoubler(), AVMsgBoxType.OK,
                    delegate (AVMsgBoxResponse response)
                    {
                        this.BackButtonOnClick();
                    }
                );
            }


    }
}

	/// <summary>
	/// Draws a random reward, grants it and shows it on this card, then flips the card, hides the
	/// other two and moves it to the center. previousReward keeps the draw for the doubler.
	/// </summary>
	private void CardButton0OnClick()
	{
		if (this.canClick)
		{
			this.previousReward = this.cardRewardsManager.GetRandomCardReward();

			this.Cards[0].SetSpriteAndTextForReward(this.cardRewardsManager, this.previousReward, this.PrizeText, this.PrizeTextBack);

			this.CardClicked();

			this.Cards[0].Card.GetComponent<Animation>().Play("Rotate");
			this.Cards[1].Card.GetComponent<Animation>().Play("Hide");
			this.Cards[2].Card.GetComponent<Animation>().Play("Hide");

			AVUtility.TweenPositionEaseInOut(this.Cards[0].Card.transform.parent.gameObject, TWEEN_POSITION_TIME, CenterCardPosition);

			this.canClick = false;
		}
	}

	/// <summary>
	/// Same flow for the middle card, without a position tween.
	/// </summary>
	private void CardButton1OnClick()
	{
		if (this.canClick)
		{
			this.previousReward = this.cardRewardsManager.GetRandomCardReward();

			this.Cards[1].SetSpriteAndTextForReward(this.cardRewardsManager, this.previousReward, this.PrizeText, this.PrizeTextBack);

			this.CardClicked();

			this.Cards[1].Card.GetComponent<Animation>().Play("Rotate");
			this.Cards[0].Card.GetComponent<Animation>().Play("Hide");
			this.Cards[2].Card.GetComponent<Animation>().Play("Hide");

            this.canClick = false;
		}
	}

	/// <summary>
	/// Same flow for the right-hand card, tweened to the center like the first.
	/// </summary>
	private void CardButton2OnClick()
	{
		if (this.canClick)
		{
			this.previousReward = this.cardRewardsManager.GetRandomCardReward();

			this.Cards[2].SetSpriteAndTextForReward(this.cardRewardsManager, this.previousReward, this.PrizeText, this.PrizeTextBack);

			this.CardClicked();

			this.Cards[2].Card.GetComponent<Animation>().Play("Rotate");
			this.Cards[0].Card.GetComponent<Animation>().Play("Hide");
			this.Cards[1].Card.GetComponent<Animation>().Play("Hide");
			AVUtility.TweenPositionEaseInOut(this.Cards[2].Card.transform.parent.gameObject, TWEEN_POSITION_TIME, CenterCardPosition);
			this.canClick = false;
		}
	}

	/// <summary>
	/// Grants the stored reward again and returns its message text. Each case adds to the GameData
	/// counter and copies it to PlayerData, as SetSpriteAndTextForReward does. For example, coins5k
	/// adds 5,000 here after the card already added 5,000, for 10,000 in total. A reward type with
	/// no case returns an empty string and grants nothing.
	/// </summary>
	private string GetCardRewardForDoubler()
	{
		string returnValue = string.Empty;

		switch (previousReward.Reward)
		{
			case CardRewards.RewardType.coins250k:
				// The jackpot is 250,000 plus GameData.ExtraJackpot, formatted with group
				// separators and no decimals: an extra 12,500 gives 262,500.
				returnValue = (250000 + GameData.ExtraJackpot).ToString ("n0") + " 金币!";
				GameData.CoinsToSpend += (250000 + GameData.ExtraJackpot);
				PlayerData.Coins = GameData.CoinsToSpend;
				break;

			case CardRewards.RewardType.coins10k:
				returnValue = "10,000 金币!";
				GameData.CoinsToSpend += 10000;
				PlayerData.Coins = GameData.CoinsToSpend;
				break;

			case CardRewards.RewardType.coins5k:
				returnValue = "5,000 金币!";
				GameData.CoinsToSpend += 5000;
				PlayerData.Coins = GameData.CoinsToSpend;
				break;

			case CardRewards.RewardType.coins2k:
				returnValue = "2,000 金币!";
				GameData.CoinsToSpend += 2000;
				PlayerData.Coins = GameData.CoinsToSpend;
				break;

			case CardRewards.RewardType.coins1k:
				returnValue = "1,000 金币!";
				GameData.CoinsToSpend += 1000;
				PlayerData.Coins = GameData.CoinsToSpend;
				break;

			case CardRewards.RewardType.coins500:
				returnValue = "500 金币!";
				GameData.CoinsToSpend += 500;
				PlayerData.Coins = GameData.CoinsToSpend;
				break;

			case CardRewards.RewardType.coins400:
				returnValue = "400 金币!";
				GameData.CoinsToSpend += 400;
				PlayerData.Coins = GameData.CoinsToSpend;
				break;

			case CardRewards.RewardType.coins300:
				returnValue = "300 金币!";
				GameData.CoinsToSpend += 300;
				PlayerData.Coins = GameData.CoinsToSpend;
				break;

			case CardRewards.RewardType.coins200:
				returnValue = "200 金币!";
				GameData.CoinsToSpend += 200;
				PlayerData.Coins = GameData.CoinsToSpend;
				break;

			case CardRewards.RewardType.gems5:
				returnValue = "5 钻石!";
				GameData.GemsToSpend += 5;
				PlayerData.Gems = GameData.GemsToSpend;
				break;

			case CardRewards.RewardType.gems2:
				returnValue = "2 钻石!";
				GameData.GemsToSpend += 2;
				PlayerData.Gems = GameData.GemsToSpend;
				break;

			case CardRewards.RewardType.gems1:
				returnValue = "1 钻石!";
				GameData.GemsToSpend += 1;
				PlayerData.Gems = GameData.GemsToSpend;

				break;

			case CardRewards.RewardType.headStart5:
				returnValue = "5 超级冲刺!";
				GameData.SuperBoostQuantity += 5;
				PlayerData.SuperBoost = GameData.SuperBoostQuantity;

				break;

			case CardRewards.RewardType.headStart3:
				returnValue = "3 超级冲刺!";
				GameData.SuperBoostQuantity += 3;
				PlayerData.SuperBoost = GameData.SuperBoostQuantity;
				break;

			case CardRewards.RewardType.headStart1:
				returnValue = "1 超级冲刺!";
				GameData.SuperBoostQuantity += 1;
				PlayerData.SuperBoost = GameData.SuperBoostQuantity;
				break;

			case CardRewards.RewardType.bonusBlast5:
				returnValue = "5 奖金爆炸!";
				GameData.DeathRocketQuantity += 5;
				PlayerData.DeathRocket = GameData.DeathRocketQuantity;
				break;

			case CardRewards.RewardType.bonusBlast3:
				returnValue = "3 奖金爆炸!";
				GameData.DeathRocketQuantity += 3;
				PlayerData.DeathRocket = GameData.DeathRocketQuantity;
				break;

			case CardRewards.RewardType.bonusBlast1:
				returnValue = "1 奖金爆炸!";
				GameData.DeathRocketQuantity += 1;
				PlayerData.DeathRocket = GameData.DeathRocketQuantity;
				break;

			case CardRewards.RewardType.helmets10:
				returnValue = "10 安全帽!";
				GameData.HelmetQuantity += 10;
				PlayerData.Helmet = GameData.HelmetQuantity;

				break;

			case CardRewards.RewardType.helmets5:
				returnValue = "5 安全帽!";
				GameData.HelmetQuantity += 5;
				PlayerData.Helmet = GameData.HelmetQuantity;
				break;

			case CardRewards.RewardType.helmets3:
				returnValue = "3 安全帽!";
				GameData.HelmetQuantity += 3;
				PlayerData.Helmet = GameData.HelmetQuantity;
				break;

			case CardRewards.RewardType.helmets2:
				returnValue = "2 安全帽!";
				GameData.HelmetQuantity += 2;
				PlayerData.Helmet = GameData.HelmetQuantity;
				break;

			case CardRewards.RewardType.helmets1:
				returnValue = "1 安全帽!";
				GameData.HelmetQuantity += 1;
				PlayerData.Helmet = GameData.HelmetQuantity;
				break;

			case CardRewards.RewardType.characterToken:
				// Uses the token picked with the card, held in previousToken; the doubler adds
				// tokenNumber tokens, as the card did.
				int tokenNumber = 1 + MenuMysteryCard.TokenMod;

				// A token type with no case leaves the text empty but still reaches the grant
				// below.
				switch (MenuMysteryCard.previousToken.token.Token)
				{
					case Tokens.TokenType.ERICA:
						returnValue = tokenNumber + "艾丽卡片!";
						break;
					case Tokens.TokenType.BUBBLES:
						returnValue = tokenNumber + " 泡泡卡片!";
						break;
					case Tokens.TokenType.COREY:
						returnValue = tokenNumber + " 科里卡片!";
						break;
					case Tokens.TokenType.ERICA_BIKE:
						returnValue = tokenNumber + " 迪瓦卡片!";
						break;
					case Tokens.TokenType.BUBBLES_BIKE:
						returnValue = tokenNumber + " 黑星卡片!";
						break;
					case Tokens.TokenType.COREY_BIKE:
						returnValue = tokenNumber + " 亡灵卡片!";
						break;
				}

				// Tokens are added only while the token can still receive. The second check reads
				// CanReceive again after the add, so if the grant leaves it unable to receive, the
				// character is flagged for the unlock screen.
				if (MenuMysteryCard.previousToken.token.CanReceive)
				{
					MenuMysteryCard.previousToken.token.CurrentTokens = MenuMysteryCard.previousToken.token.CurrentTokens + tokenNumber;
				}

				if (!MenuMysteryCard.previousToken.token.CanReceive)
				{
					MenuMysteryCard.UnlockedCharacter = true;
					MenuMysteryCard.UnlockedCharacterType = MenuMysteryCard.previousToken.token.Token;
				}
				break;
        }
		return returnValue;
	}

	/// <summary>
	/// Ignored while a show or hide wait runs or when the panel is not showing. After the hide, an
	/// unlocked character makes it pop this menu with false, open the unlock screen for that type
	/// and clear the flag; otherwise it pops the menu and calls CheckShop.
	/// </summary>
	private void BackButtonOnClick()
	{
		if (!this.isAnimating && this.IsPanelShowing())
		{
			StartCoroutine(this.AnimatedHide(delegate
			{
				this.isShowing = false;
                if (!MenuMysteryCard.UnlockedCharacter)
				{
					NMenuManager.Manager.PopMenu();
                    NMenuManager.Manager.CheckShop();
				}
				else
				{
					NMenuManager.Manager.PopMenu(false);
					NMenuManager.Manager.DisplayMenuCardCharacterUnlock(MenuMysteryCard.UnlockedCharacterType);
					MenuMysteryCard.UnlockedCharacter = false;
				}
			}));
		}
	}

	/// <summary>
	/// The back key does nothing until TapToContinue has appeared.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		if (this.TapToContinue.gameObject.activeInHierarchy)
		{
			this.BackButtonOnClick();
		}
	}

	/// <summary>
	/// Serializable so each card's sprites and amount label can be assigned in the inspector; one
	/// instance per card slot.
	/// </summary>
	[Serializable]
	public class MysteryCard
	{
		public GameObject Card;
		public GameObject CoinsSprite1;
		public GameObject CoinsSprite2;
		public GameObject CoinsSprite3;
		public GameObject CoinsSprite4;
		public GameObject HelmetSprite;
		public GameObject BonusBlastSprite;
		public GameObject HelicopterSprite;
		public GameObject GemsSprite;
		public GameObject BubblesSprite;
		public GameObject EricaSprite;
		public GameObject CoreySprite;
		public GameObject BubblesBikeSprite;
		public GameObject EricaBikeSprite;
		public GameObject CoreyBikeSprite;
		public tk2dTextMesh amount;

		/// <summary>
		/// Hides all fourteen reward sprites, then shows the one for this reward, sets the small
		/// amount label and the prize text, and grants the reward to GameData and PlayerData. It
		/// then copies the prize text to rewardBack and saves. A reward type with no case leaves
		/// every sprite hidden and the prize text as it was.
		/// </summary>
		public void SetSpriteAndTextForReward(CardRewardsManager manager, CardRewards cardReward, tk2dTextMesh reward, tk2dTextMesh rewardBack)
		{
			this.CoinsSprite1.SetActive(false);
			this.CoinsSprite2.SetActive(false);
			this.CoinsSprite3.SetActive(false);
			this.CoinsSprite4.SetActive(false);
			this.HelmetSprite.SetActive(false);
			this.BonusBlastSprite.SetActive(false);
			this.HelicopterSprite.SetActive(false);
			this.GemsSprite.SetActive(false);
			this.BubblesSprite.SetActive(false);
			this.EricaSprite.SetActive(false);
			this.CoreySprite.SetActive(false);
			this.BubblesBikeSprite.SetActive(false);
			this.EricaBikeSprite.SetActive(false);
			this.CoreyBikeSprite.SetActive(false);

			switch (cardReward.Reward)
			{
				case CardRewards.RewardType.coins250k:
					this.CoinsSprite4.SetActive(true);
					// Integer division: 250,000 plus an extra 1,700 is 251,700, shown as x251k.
					this.amount.text = "x" + (250000 + GameData.ExtraJackpot) / 1000 + "k ";
					reward.text = (250000 + GameData.ExtraJackpot).ToString ("n0") + " 金币!";
					GameData.CoinsToSpend += (250000 + GameData.ExtraJackpot);
					PlayerData.Coins = GameData.CoinsToSpend;
					break;

				case CardRewards.RewardType.coins10k:
					this.CoinsSprite3.SetActive(true);
					this.amount.text = "x10k ";
					reward.text = "10,000 金币!";
					GameData.CoinsToSpend += 10000;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;

				case CardRewards.RewardType.coins5k:
					this.CoinsSprite2.SetActive(true);
					this.amount.text = "x5k ";
					reward.text = "5,000 金币!";
					GameData.CoinsToSpend += 5000;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;

				case CardRewards.RewardType.coins2k:
					// CoinsSprite1 is shared by every coin prize from 200 to 2,000; sprites 2 to 4
					// mark 5k, 10k and the jackpot.
					this.CoinsSprite1.SetActive(true);
					this.amount.text = "x2k ";
					reward.text = "2,000 金币!";
					GameData.CoinsToSpend += 2000;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;

				case CardRewards.RewardType.coins1k:
					this.CoinsSprite1.SetActive(true);
					this.amount.text = "x1k ";
					reward.text = "1,000 金币!";
					GameData.CoinsToSpend += 1000;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;

				case CardRewards.RewardType.coins500:
					this.CoinsSprite1.SetActive(true);
					this.amount.text = "x500 ";
					reward.text = "500 金币!";
					GameData.CoinsToSpend += 500;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;

				case CardRewards.RewardType.coins400:
					this.CoinsSprite1.SetActive(true);
					this.amount.text = "x400 ";
					reward.text = "400 金币!";
					GameData.CoinsToSpend += 400;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;

				case CardRewards.RewardType.coins300:
					this.CoinsSprite1.SetActive(true);
					this.amount.text = "x300 ";
					reward.text = "300 金币!";
					GameData.CoinsToSpend += 300;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;

				case CardRewards.RewardType.coins200:
					this.CoinsSprite1.SetActive(true);
					this.amount.text = "x200 ";
					reward.text = "200 金币!";
					GameData.CoinsToSpend += 200;
					PlayerData.Coins = GameData.CoinsToSpend;
					break;

				case CardRewards.RewardType.gems5:
					this.GemsSprite.SetActive(true);
					this.amount.text = "x5 ";
					reward.text = "5 钻石!";
					GameData.GemsToSpend += 5;
					PlayerData.Gems = GameData.GemsToSpend;
					break;

				case CardRewards.RewardType.gems2:
					this.GemsSprite.SetActive(true);
					this.amount.text = "x2 ";
					reward.text = "2 钻石!";
					GameData.GemsToSpend += 2;
					PlayerData.Gems = GameData.GemsToSpend;
					break;

				case CardRewards.RewardType.gems1:
					this.GemsSprite.SetActive(true);
					this.amount.text = "x1 ";
					reward.text = "1 钻石!";
					GameData.GemsToSpend += 1;
					PlayerData.Gems = GameData.GemsToSpend;

					break;

				case CardRewards.RewardType.headStart5:
					this.HelicopterSprite.SetActive(true);
					this.amount.text = "x5 ";
					reward.text = "5 超级冲刺!";
					GameData.SuperBoostQuantity += 5;
					PlayerData.SuperBoost = GameData.SuperBoostQuantity;

					break;

				case CardRewards.RewardType.headStart3:
					this.HelicopterSprite.SetActive(true);
					this.amount.text = "x3 ";
					reward.text = "3 超级冲刺!";
					GameData.SuperBoostQuantity += 3;
					PlayerData.SuperBoost = GameData.SuperBoostQuantity;
					break;

				case CardRewards.RewardType.headStart1:
					this.HelicopterSprite.SetActive(true);
					this.amount.text = "x1 ";
					reward.text = "1 超级冲刺!";
					GameData.SuperBoostQuantity += 1;
					PlayerData.SuperBoost = GameData.SuperBoostQuantity;
					break;

				case CardRewards.RewardType.bonusBlast5:
					this.BonusBlastSprite.SetActive(true);
					this.amount.text = "x5 ";
					reward.text = "5 奖金爆炸!";
					GameData.DeathRocketQuantity += 5;
					PlayerData.DeathRocket = GameData.DeathRocketQuantity;
					break;

				case CardRewards.RewardType.bonusBlast3:
					this.BonusBlastSprite.SetActive(true);
					this.amount.text = "x3 ";
					reward.text = "3 奖金爆炸!";
					GameData.DeathRocketQuantity += 3;
					PlayerData.DeathRocket = GameData.DeathRocketQuantity;
					break;

				case CardRewards.RewardType.bonusBlast1:
					this.BonusBlastSprite.SetActive(true);
					this.amount.text = "x1 ";
					reward.text = "1 奖金爆炸!";
					GameData.DeathRocketQuantity += 1;
					PlayerData.DeathRocket = GameData.DeathRocketQuantity;
					break;

				case CardRewards.RewardType.helmets10:
					this.HelmetSprite.SetActive (true);
					this.amount.text = "x10 ";
					reward.text = "10 安全帽!";
					GameData.HelmetQuantity += 10;
					PlayerData.Helmet = GameData.HelmetQuantity;

					break;

				case CardRewards.RewardType.helmets5:
					this.HelmetSprite.SetActive (true);
					this.amount.text = "x5 ";
					reward.text = "5 安全帽!";
					GameData.HelmetQuantity += 5;
					PlayerData.Helmet = GameData.HelmetQuantity;
					break;

				case CardRewards.RewardType.helmets3:
					this.HelmetSprite.SetActive(true);
					this.amount.text = "x3 ";
					reward.text = "3 安全帽!";
					GameData.HelmetQuantity += 3;
					PlayerData.Helmet = GameData.HelmetQuantity;
					break;

				case CardRewards.RewardType.helmets2:
					this.HelmetSprite.SetActive(true);
					this.amount.text = "x2 ";
					reward.text = "2 安全帽!";
					GameData.HelmetQuantity += 2;
					PlayerData.Helmet = GameData.HelmetQuantity;
					break;

				case CardRewards.RewardType.helmets1:
					this.HelmetSprite.SetActive(true);
					this.amount.text = "x1 ";
					reward.text = "1 安全帽!";
					GameData.HelmetQuantity += 1;
					PlayerData.Helmet = GameData.HelmetQuantity;
					break;

				case CardRewards.RewardType.characterToken:
					// Token rewards are drawn, granted and labelled in GetTokenType, which also
					// records the draw for the doubler.
					this.GetTokenType(manager, reward);
					
					break;
			}

			// Copied after the switch so the back text matches whichever branch set reward.
			rewardBack.text = reward.text;

			// Saves once after any grant, tokens included.
			PlayerData.SaveAll();
		}

		/// <summary>
		/// Draws a random token, stores it in previousToken, adds 1 + TokenMod tokens whatever
		/// CanReceive says, and labels the card; TokenMod 1 gives x2. The unlock flag is set if the
		/// token can no longer receive after the add.
		/// </summary>
		public void GetTokenType(CardRewardsManager manager, tk2dTextMesh reward)
		{
			TokenRewards token = manager.GetRandomTokenReward();
			MenuMysteryCard.previousToken = token;

			int tokenNumber = 1 + MenuMysteryCard.TokenMod;

			token.token.CurrentTokens = token.token.CurrentTokens + tokenNumber;

			switch (token.token.Token)
			{
				case Tokens.TokenType.ERICA:
					this.amount.text = "x" + tokenNumber + " ";
					reward.text = tokenNumber + " 艾里卡片!";
					this.EricaSprite.SetActive(true);
					break;
				case Tokens.TokenType.BUBBLES:
					this.amount.text = "x" + tokenNumber + " ";
					reward.text = tokenNumber + " 泡泡卡片!";
					this.BubblesSprite.SetActive(true);
					break;
				case Tokens.TokenType.COREY:
					this.amount.text = "x" + tokenNumber + " ";
					reward.text = tokenNumber + " 科里卡片!";
					this.CoreySprite.SetActive(true);
					break;
				case Tokens.TokenType.ERICA_BIKE:
					this.amount.text = "x" + tokenNumber + " ";
					reward.text = tokenNumber + " 迪娃卡片!";
					this.EricaBikeSprite.SetActive(true);
					break;
				case Tokens.TokenType.BUBBLES_BIKE:
					this.amount.text = "x" + tokenNumber + " ";
					reward.text = tokenNumber + " CHIMPIZZA卡片!";
					this.BubblesBikeSprite.SetActive(true);
					break;
				case Tokens.TokenType.COREY_BIKE:
					this.amount.text = "x" + tokenNumber + " ";
					reward.text = tokenNumber + " 灰阶卡片!";
					this.CoreyBikeSprite.SetActive(true);
					break;
			}

			if (!token.token.CanReceive)
			{
				MenuMysteryCard.UnlockedCharacter = true;
				MenuMysteryCard.UnlockedCharacterType = token.token.Token;
			}
		}
	}
}
