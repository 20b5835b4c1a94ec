/*
 * Shows a purchase popup for store product 9, scaling its holder from zero to full size over 0.3
 * seconds when opened and back when closed. Start hooks the close and buy buttons and adds
 * PopupHide to the product's purchase callback, which OnDestroy removes. A completed purchase
 * closes the popup only while it is open, and every close path waits for the hide tween before
 * popping the menu.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuDaredevilPopup : IMenu
{
	public tk2dUIItem CloseButton;

	public tk2dUIItem BuyButton;

	public GameObject Holder;

	private bool isAnimating;

	public tk2dTextMesh PriceFront;

	public tk2dTextMesh PriceBack;

	private const int daredevilInAppPos = 9;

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
		PluginInterface.products[9].onPurchase = (Action)Delegate.Combine(PluginInterface.products[9].onPurchase, new Action(PopupHide));
	}

	// The product list outlives the popup, so the popup leaves its purchase callback when destroyed.
	private void OnDestroy()
	{
		PluginInterface.products[9].onPurchase = (Action)Delegate.Remove(PluginInterface.products[9].onPurchase, new Action(PopupHide));
	}

	public override void Show()
	{
		base.Show();
		ResetForAnimation();
		StartCoroutine(AnimatedShow());
		string price = PluginInterface.products[9].price;
		// A non-empty store price overwrites both labels; otherwise the text already on them
		// stays.
		if (price != string.Empty)
		{
			PriceFront.text = price;
			PriceBack.text = PriceFront.text;
		}
		isShowing = true;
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
		// An analytics event is logged first, then the billing plugin is asked for product 9; the
		// popup is not closed here, but a completed purchase closes it through PopupHide.
		PluginInterface.GoogleAnalyticsInstance.LogEvent("Resource Pack", "Buy", string.Empty, 1L);
		PluginInterface.BillingInstance.RequestPurchase(PluginInterface.products[9]);
	}

	private void BackButtonOnClick()
	{
		// isAnimating stays true until either tween ends, so requests during it are ignored and
		// hides never overlap.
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
