/*
 * Animates a menu in and out with NGUI tweens. On Show, the top and bottom anchor objects slide
 * from 100 units above and below back to zero while the background tweens toward white, and the
 * coin and gem labels are refreshed from PlayerData. Back runs the reverse tweens, waits their 0.4
 * seconds, then pops the menu, with m_AnimatingMenu blocking a second press until that pop. Hide
 * snaps the anchors and background back to the start state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuGetJar : IMenu
{
	
	private const float TWEEN_COLOR_TIME = 0.4f;
	
	private const float OfferSpacing = 150f;
	
	private bool m_AnimatingMenu = false;
	
	public ButtonEventHandler BackButton;
	
	public ButtonEventHandler OfferAButton;
	
	public ButtonEventHandler OfferBButton;
	
	public ButtonEventHandler OfferCButton;
	
	public ButtonEventHandler OfferDButton;
	
	public ButtonEventHandler OfferEButton;
	
	public ButtonEventHandler OfferFButton;
	
	public ButtonEventHandler OfferGButton;
	
	public ButtonEventHandler OfferHButton;
	
	
	public UILabel CurrentCoinsLabel;
	public UILabel CurrentGemsLabel;
	
	public UITiledSprite BackgroundSprite;
	
	public GameObject TopAnchorOffsetObject;
	public GameObject BottomAnchorOffsetObject;
	
	public GameObject OfferAOffsetObject;
	public GameObject OfferBOffsetObject;
	public GameObject OfferCOffsetObject;
	public GameObject OfferDOffsetObject;
	
	void Start()
	{
		BackButton.onTouchUpInside += BackButtonOnClick;
	}
	
	public override void Show()
	{
		base.Show();
		
		StartCoroutine(AnimatedShow());

		UpdateCoins();	
	}
	
	public void UpdateCoins()
	{
		// N0 formatting groups thousands with no decimals, e.g. 1234567 shows as 1,234,567 in an
		// English culture.
		CurrentCoinsLabel.text = PlayerData.Coins.ToString("N0");
		CurrentGemsLabel.text = PlayerData.Gems.ToString("N0");
	}
	
	private IEnumerator AnimatedShow()
	{
		TopAnchorOffsetObject.transform.localPosition = new Vector3(0f, 100f, 0f);
		BottomAnchorOffsetObject.transform.localPosition = new Vector3(0f, -100f, 0f);
		
		BackgroundSprite.color = new Color(255f, 255f, 255f, 0f);
		
		TweenPosition topTween = TweenPosition.Begin(TopAnchorOffsetObject, TWEEN_COLOR_TIME, Vector3.zero);
		topTween.method = UITweener.Method.EaseInOut;
		
		TweenPosition bottomTween = TweenPosition.Begin(BottomAnchorOffsetObject, TWEEN_COLOR_TIME, Vector3.zero);
		bottomTween.method = UITweener.Method.EaseInOut;
		
		TweenColor backgroundColorTween = TweenColor.Begin(BackgroundSprite.gameObject, TWEEN_COLOR_TIME, Color.white);
		backgroundColorTween.method = UITweener.Method.EaseInOut;

		// Returns right after starting the tweens; they run on their own, so this coroutine never
		// waits.
		yield break;
	}

	public override void Hide()
	{
		base.Hide();

		TopAnchorOffsetObject.transform.localPosition = new Vector3(0f, 100f, 0f);
		BottomAnchorOffsetObject.transform.localPosition = new Vector3(0f, -100f, 0f);
		BackgroundSprite.color = new Color(255f, 255f, 255f, 0f);
	}
	
	private IEnumerator AnimatedHide()
	{
		m_AnimatingMenu = true;
		
		TweenPosition topTween = TweenPosition.Begin(TopAnchorOffsetObject, TWEEN_COLOR_TIME, new Vector3(0f, 100f, 0f));
		topTween.method = UITweener.Method.EaseInOut;
		
		TweenPosition bottomTween = TweenPosition.Begin(BottomAnchorOffsetObject, TWEEN_COLOR_TIME, new Vector3(0f, -100f, 0f));
		bottomTween.method = UITweener.Method.EaseInOut;
		
		TweenColor backgroundColorTween = TweenColor.Begin(BackgroundSprite.gameObject, TWEEN_COLOR_TIME, new Color(255f, 255f, 255f, 0f));
		backgroundColorTween.method = UITweener.Method.EaseInOut;
		
		yield return new WaitForSeconds(TWEEN_COLOR_TIME);
		
		// Popping only after the wait lets the slide-out finish before the menu manager moves on.
		NMenuManager.Manager.PopMenu();

		m_AnimatingMenu = false;
	}
	
	private void BackButtonOnClick(object sender, EventArgs e)
	{
		// Only one hide can run at a time; the flag stays set until PopMenu has been called.
		if (m_AnimatingMenu == false)
		{
			StartCoroutine(AnimatedHide());	
			GameAudioController.PlayMenuBack();
		}	
	}
	
	public override void OnBackButtonPressed()
	{
		// Null sender and args are fine because the handler ignores both.
		BackButtonOnClick(null, null);
	}
}
