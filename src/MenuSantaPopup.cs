/*
 * Shows a scaled-in popup offering the Santa in-app product at index 10 of the plugin product
 * list, filling in its price, the current and maximum Santa tokens and the days left of Christmas.
 * The buy button logs an analytics event and requests the purchase, and a completed purchase
 * closes the popup through the same path as the close and back buttons. Hiding scales the holder
 * to zero, then clears isShowing and pops this menu.
 */
using System.Collections;
using UnityEngine;

public class MenuSantaPopup : IMenu {
	public tk2dUIItem CloseButton;
	public tk2dUIItem BuyButton;
	public tk2dUIItem BuyButtonAfterChristmas;

	public GameObject Holder;
	public GameObject Background;
	public GameObject BackgroundAfterChristmas;

	private bool isAnimating;

	public tk2dTextMesh PriceFront;
	public tk2dTextMesh PriceBack;

	public tk2dTextMesh PriceFrontAfterChristmas;
	public tk2dTextMesh PriceBackAfterChristmas;

	public tk2dTextMesh BoxAmountFront;
	public tk2dTextMesh BoxAmountBack;

	public tk2dTextMesh TimeRemainFront;
	public tk2dTextMesh TimeRemainBack;

	private const int santaInAppPos = 10;
	public const int CoinReward = 100000;
	public const int GemReward = 70;
	public const int HelmetReward = 5;
	public const int RocketReward = 5;
	public const int HelicopterReward = 5;

	private Vector3 startScale = new Vector3(1, 1, 1);

	private bool isShowing = false;


	private void Start() {
		CloseButton.OnClick += BackButtonOnClick;
		BuyButton.OnClick += BuyButtonOnClick;
		// A purchase of this product closes the popup only while isShowing is set.
		PluginInterface.products[santaInAppPos].onPurchase += PopupHide;
	}

	// The product list outlives the popup, so the popup leaves its purchase callback when destroyed.
	private void OnDestroy() {
		PluginInterface.products[santaInAppPos].onPurchase -= PopupHide;
	}

	public override void Show() {
		base.Show();
		ResetForAnimation();
		StartCoroutine(AnimatedShow());

		string priceText = PluginInterface.products[santaInAppPos].price;
		// With an empty price the four price labels keep their earlier text.
		if (priceText != string.Empty) {
			PriceFront.text = priceText;
			PriceBack.text = PriceFront.text;
			PriceBackAfterChristmas.text = priceText;
			PriceFrontAfterChristmas.text = priceText;
		}
		isShowing = true;
		BoxAmountFront.text = SantaToken.Instance.CurrentTokens + "/" + SantaToken.Instance.MaxTokens;
		BoxAmountBack.text = BoxAmountFront.text;


		TimeRemainFront.text = "ONLY " + GameData.DaysRemainOfChristmas + " DAYS REMAINING!";
		TimeRemainBack.text = TimeRemainFront.text;
		
		// Show always selects the Christmas background and buy button and hides the
		// after-Christmas ones.
		Background.SetActive(true);
		BackgroundAfterChristmas.SetActive(false);
		BuyButton.gameObject.SetActive(true);
		BuyButtonAfterChristmas.gameObject.SetActive(false);

	}

	private void PopupHide() {
		if (isShowing) {
			BackButtonOnClick();
		}
	}

	private IEnumerator AnimatedShow() {
		isAnimating = true;
		ResetForAnimation();
		// Scales from zero up to startScale over 0.3 seconds; the wait below uses the same length,
		// so isAnimating clears as the tween ends.
		TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, startScale);
		scaleTween.method = UITweener.Method.EaseOutBack;
		yield return new WaitForSeconds(0.3f);
		isAnimating = false;
	}

	private void ResetForAnimation() {
		Holder.transform.localScale = Vector3.zero;
	}

	public IEnumerator AnimatedHide(System.Action finishAction) {
		isAnimating = true;
		TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, Vector3.zero);
		scaleTween.method = UITweener.Method.EaseOutBack;
		yield return new WaitForSeconds(0.3f);
		isAnimating = false;
		finishAction.Invoke();
	}

	private void BuyButtonOnClick() {
        PluginInterface.GoogleAnalyticsInstance.LogEvent("Santa", "Buy", string.Empty, 1L);
        PluginInterface.BillingInstance.RequestPurchase(PluginInterface.products[santaInAppPos]);
	}

	private void BackButtonOnClick() {
		// Clicks during a show or hide tween are ignored, so a second hide cannot start and the
		// menu is popped once.
		if (!isAnimating && IsPanelShowing()) {
			StartCoroutine(AnimatedHide(delegate {
				isShowing = false;
				NMenuManager.Manager.PopMenu();
			}));
		}
	}

	public override void OnBackButtonPressed() {
		BackButtonOnClick();
	}

}
