/*
 * Shows a popup for the store product at fixed index 11 of PluginInterface.products, scaling its
 * holder in from zero and back out over 0.3 seconds. Start subscribes PopupHide to that product's
 * purchase callback and OnDestroy removes it, so a completed purchase closes the popup if it is
 * open. Show fills in the price, a token count from SkeletonToken and a days-remaining line, and
 * always selects the regular background and buy button over the alternate ones.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuSkeletonPopup : IMenu
{
	public tk2dUIItem CloseButton;

	public tk2dUIItem BuyButton;

	public tk2dUIItem BuyButtonAfterHalloween;

	public GameObject Holder;

	public GameObject Background;

	public GameObject BackgroundAfterHalloween;

	private bool isAnimating;

	public tk2dTextMesh PriceFront;

	public tk2dTextMesh PriceBack;

	public tk2dTextMesh PriceFrontAfterHalloween;

	public tk2dTextMesh PriceBackAfterHalloween;

	public tk2dTextMesh BoxAmountFront;

	public tk2dTextMesh BoxAmountBack;

	public tk2dTextMesh TimeRemainFront;

	public tk2dTextMesh TimeRemainBack;

	private const int skeletonInAppPos = 11;

	/// <summary>
	/// Set by Show and cleared only in the hide callback, so PopupHide ignores purchases that
	/// complete while the popup is closed.
	/// </summary>
	private bool isShowing;

	private Vector3 startScale = new Vector3(1f, 1f, 1f);

	private void Start()
	{
		CloseButton.OnClick += BackButtonOnClick;
		BuyButton.OnClick += BuyButtonOnClick;
		PluginInterface.products[11].onPurchase = (Action)Delegate.Combine(PluginInterface.products[11].onPurchase, new Action(PopupHide));
	}

	// The product list outlives the popup, so the popup leaves its purchase callback when destroyed.
	private void OnDestroy()
	{
		PluginInterface.products[11].onPurchase = (Action)Delegate.Remove(PluginInterface.products[11].onPurchase, new Action(PopupHide));
	}

	public override void Show()
	{
		base.Show();
		ResetForAnimation();
		StartCoroutine(AnimatedShow());
		string price = PluginInterface.products[11].price;
		// An empty price keeps the existing labels.
		if (price != string.Empty)
		{
			PriceFront.text = price;
			PriceBack.text = PriceFront.text;
			PriceFrontAfterHalloween.text = price;
			PriceBackAfterHalloween.text = PriceFront.text;
		}
		isShowing = true;
		BoxAmountFront.text = SkeletonToken.Instance.CurrentTokens + "/" + SkeletonToken.Instance.MaxTokens;
		BoxAmountBack.text = BoxAmountFront.text;
		TimeRemainFront.text = "ONLY " + GameData.DaysRemainOfHalloween + " DAYS REMAINING!";
		TimeRemainBack.text = TimeRemainFront.text;
		Background.SetActive(true);
		BackgroundAfterHalloween.SetActive(false);
		BuyButton.gameObject.SetActive(true);
		BuyButtonAfterHalloween.gameObject.SetActive(false);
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
		// Grows Holder from the zero scale set just above to startScale.
		TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, startScale);
		scaleTween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.3f);
		isAnimating = false;
		yield break;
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
		yield break;
	}

	private void BuyButtonOnClick()
	{
		PluginInterface.GoogleAnalyticsInstance.LogEvent("Skeleton", "Buy", string.Empty, 1L);
		PluginInterface.BillingInstance.RequestPurchase(PluginInterface.products[11]);
	}

	private void BackButtonOnClick()
	{
		// Ignored during an animation or when the panel is not showing, so repeated presses or a
		// late purchase callback cannot queue a second pop.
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
