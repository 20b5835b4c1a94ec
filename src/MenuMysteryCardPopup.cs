/*
 * Shows a popup that lists the mystery card prizes with the current jackpot. It offers three
 * actions: paying 500 coins to open the mystery card menu, watching a video, or closing. The
 * holder scales from zero to full over 0.3 s on show and back to zero on hide, and isAnimating
 * blocks the buttons during those waits. Closing and the shop detour both pop this menu after the
 * hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class MenuMysteryCardPopup : IMenu
{
	public tk2dTextMesh[] texts;

	public tk2dUIItem BuyNow;
	public tk2dUIItem VideoButton;
	public tk2dUIItem Close;

	public GameObject Holder;

	private bool isAnimating;
	private bool canClick;
	private bool isShowing;

	[SerializeField] private tk2dTextMesh jackpotAmount;
	[SerializeField] private tk2dTextMesh jackpotAmountBack;
    /// <summary>
    /// Assigned to texts by index in Awake; texts must hold no more than these 42 entries.
    /// </summary>
    string[] strs = new string[] {
		"金币",
		"金币",
		"大奖",
		"大奖",
		"10",
		"10",
		"多达",
		"多达",
		"安全帽",
		"安全帽",
		"5",
		"5",
		"多达",
		"多达",
		"奖金爆炸",
		"奖金爆炸",
		"5 ",
		"5 ",
		"多达",
		"多达",
		"超级冲刺",
		"超级冲刺",
		"5 ",
		"5 ",
		"多达",
		"多达",
		"钻石",
		"钻石",
		"10,000 ",
		"10,000 ",
		"多达",
		"多达",
		"金币",
		"金币",
		"人物令牌",
		"人物令牌",
		"自行车令牌",
		"自行车令牌",
		"500",
		"500",
		"免费",
		"免费"
    };
    private Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);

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

    void Start ()
	{
		this.BuyNow.OnClick += BuyButtonOnClick;
		this.Close.OnClick += BackButtonOnClick;
		this.VideoButton.OnClick += MysteryVideoButtonOnClick;
	}

	private void SetJackpotAmount(int jackpot)
	{
		this.jackpotAmount.text = jackpot.ToString ("n0");
		// The back mesh always mirrors the front text.
		this.jackpotAmountBack.text = this.jackpotAmount.text;
	}

	public override void Show()
	{
		base.Show();
		this.ResetForAnimation();
		StartCoroutine(this.AnimatedShow());
		this.isShowing = true;
		// Same sum as the card menu's coins250k prize, so the advertised jackpot matches what a
		// card grants.
		this.SetJackpotAmount(GameData.ExtraJackpot + 250000);
	}

	IEnumerator AnimatedShow()
	{
		this.isAnimating = true;

		this.ResetForAnimation();

		// Tweens from the zero scale set just before to startScale in 0.3 s; the wait below
		// matches the tween.
		TweenScale scaleTween = TweenScale.Begin(this.Holder, 0.3f, this.startScale);
		scaleTween.method = UITweener.Method.EaseInOut;

		yield return new WaitForSeconds(0.3f);

		this.isAnimating = false;
	}

	private void ResetForAnimation()
	{
		this.Holder.transform.localScale = Vector3.zero;
	}

	public IEnumerator AnimatedHide(Action finishAction)
	{
		this.isAnimating = true;

		TweenScale scaleTween = TweenScale.Begin(this.Holder, 0.3f, Vector3.zero);
		scaleTween.method = UITweener.Method.EaseInOut;

		yield return new WaitForSeconds(0.3f);

		this.isAnimating = false;

		finishAction();
	}

	private void BuyButtonOnClick()
	{
		// Costs 500 coins; the card menu is opened before the coins are taken, and with fewer
		// coins the player is sent to the shop instead. A tap during the show or hide tween goes
		// to GoToShop, which ignores it.
		if (!this.isAnimating && GameData.CoinsToSpend >= 500)
		{
            NMenuManager.Manager.DisplayMenuMysteryCard();
			GameData.CoinsToSpend -= 500;
			PlayerData.Coins = GameData.CoinsToSpend;
		}
		else
		{
			this.GoToShop();
		}
	}

	private void MysteryVideoButtonOnClick()
	{
		if (!this.isAnimating)
		{
			// This placement name differs from the doubler's, so MenuMysteryCard's VideoShown does
			// not act on it.
			PluginInterface.UnityAdsInstance.ShowVideo("bikeBlastMysteryCard", "bikeBlastMysteryCard");
		}
	}

	private void GoToShop()
	{
		if (!this.isAnimating && this.IsPanelShowing())
		{
			StartCoroutine(this.AnimatedHide(delegate()
			{
				this.isShowing = false;
				NMenuManager.Manager.PopMenu();
				// Opens the shop with NMenuManager.coin and the tag MysteryCard once this popup is
				// gone.
				NMenuManager.Manager.DisplayShopMenu(NMenuManager.coin, "MysteryCard");
			}));
		}
	}

	private void BackButtonOnClick()
	{
		if (!this.isAnimating && this.IsPanelShowing())
		{
			StartCoroutine(this.AnimatedHide(delegate()
			{
				this.isShowing = false;
				NMenuManager.Manager.PopMenu();
			}));
		}
	}

	public override void OnBackButtonPressed()
	{
		// The back key takes the close path under the same guards.
		this.BackButtonOnClick();
	}
}
