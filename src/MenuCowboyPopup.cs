/*
 * Shows a purchase popup for store product 13, scaling its holder from zero to full size when
 * opened and back to zero when closed. Start hooks the buttons and adds PopupHide to the product's
 * purchase callback, which OnDestroy removes again. Show fills in the store price, the token count
 * and the days remaining, then resets the layout to the pre-event background and buy button. Every
 * close path runs the hide tween first and pops the menu only when it ends.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuCowboyPopup : IMenu
{
	public tk2dUIItem CloseButton;

	public tk2dUIItem BuyButton;

	public tk2dUIItem BuyButtonAfterEvent;

	public GameObject Holder;

	public GameObject Background;

	public GameObject BackgroundAfterEvent;

	/// <summary>
	/// True for the 0.3 second span of either tween; close requests arriving meanwhile are dropped,
	/// so two hide tweens never overlap.
	/// </summary>
	private bool isAnimating;

	public tk2dTextMesh PriceFront;

	public tk2dTextMesh PriceBack;

	public tk2dTextMesh PriceFrontAfterEvent;

	public tk2dTextMesh PriceBackAfterEvent;

	public tk2dTextMesh BoxAmountFront;

	public tk2dTextMesh BoxAmountBack;

	public tk2dTextMesh TimeRemainFront;

	public tk2dTextMesh TimeRemainBack;

	private const int cowboyInAppPos = 13;

	public const int CoinReward = 100000;

	public const int GemReward = 70;

	public const int HelmetReward = 5;

	public const int RocketReward = 5;

	public const int HelicopterReward = 5;

	private bool isShowing;

	private Vector3 startScale = new Vector3(1f, 1f, 1f);

	private void Start()
	{
		CloseButton.OnClick += BackButtonOnClick;
		BuyButton.OnClick += BuyButtonOnClick;
		BuyButtonAfterEvent.OnClick += BuyButtonOnClick;
		// A completed purchase of this product closes the popup through PopupHide, which does
		// nothing unless the popup is open.
		PluginInterface.products[13].onPurchase = (Action)Delegate.Combine(PluginInterface.products[13].onPurchase, new Action(PopupHide));
	}

	// The product list outlives the popup, so the popup leaves its purchase callback when destroyed.
	private void OnDestroy()
	{
		PluginInterface.products[13].onPurchase = (Action)Delegate.Remove(PluginInterface.products[13].onPurchase, new Action(PopupHide));
	}

	public override void Show()
	{
		base.Show();
		ResetForAnimation();
		StartCoroutine(AnimatedShow());
		string price = PluginInterface.products[13].price;
		// The store price replaces the labels only when non-empty; otherwise the text already on
		// them stays.
		if (price != string.Empty)
		{
			PriceFront.text = price;
			PriceBack.text = PriceFront.text;
			PriceBackAfterEvent.text = price;
			PriceFrontAfterEvent.text = price;
		}
		isShowing = true;
		// Current over maximum, e.g. 3 tokens of 10 gives "3/10".
		BoxAmountFront.text = CowboyToken.Instance.CurrentTokens + "/" + CowboyToken.Instance.MaxTokens;
		BoxAmountBack.text = BoxAmountFront.text;
		TimeRemainFront.text = "ONLY " + GameData.DaysRemainOfCowboy + " DAYS REMAINING!";
		TimeRemainBack.text = TimeRemainFront.text;
		Background.SetActive(true);
		BackgroundAfterEvent.SetActive(false);
		BuyButton.gameObject.SetActive(true);
		BuyButtonAfterEvent.gameObject.SetActive(false);
	}

	private void PopupHide()
	{
		if (isShowing)
		{
			BackButtonOnClick();
		}
	}

	private IEnumerator AnimatedShow()
	{
		isAnimating = true;
		ResetForAnimation();
		TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, startScale);
		scaleTween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.3f);
		isAnimating = false;
	}

	private void ResetForAnimation()
	{
		Holder.transform.localScale = Vector3.zero;
	}

	public IEnumerator AnimatedHide(Action finishAction)
	{
		isAnimating = true;
		TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, Vector3.zero);
		scaleTween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.3f);
		isAnimating = false;
		finishAction();
	}

	private void BuyButtonOnClick()
	{
		PluginInterface.GoogleAnalyticsInstance.LogEvent("Cowboy", "Buy", string.Empty, 1L);
		PluginInterface.BillingInstance.RequestPurchase(PluginInterface.products[13]);
	}

	private void BackButtonOnClick()
	{
		// isShowing is cleared only after the hide tween ends, so a purchase callback during the
		// tween still sees the popup as open but is stopped here by isAnimating.
		if (!isAnimating && IsPanelShowing())
		{
			StartCoroutine(AnimatedHide(delegate
			{
				isShowing = false;
				NMenuManager.Manager.PopMenu();
			}));
		}
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}
}
