/*
 * Runs the same grow and shrink popup as MenuFacebookPopup: Holder scales from zero to one over
 * 0.3 seconds on Show and back to zero on close. A close is ignored while isAnimating is set or
 * the panel isn't showing. Once the shrink ends, the menu is simply popped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuFacebookPopupMainMenu : IMenu
{
	public GameObject Holder;

	public tk2dUIItem CloseButton;
	public tk2dUIItem ConnectButton;

	
	private Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);
	private bool isAnimating = false;	

	void Start()
	{
		CloseButton.OnClick += BackButtonOnClick;
		ConnectButton.OnClick += ConnectButtonOnClick;
	}
	
	public override void Show()
	{
		base.Show();
		ResetForAnimation();
		StartCoroutine(AnimatedShow());
	}
	
	IEnumerator AnimatedShow()
	{
		isAnimating = true;
		ResetForAnimation();
		
		TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, startScale);
		scaleTween.method = UITweener.Method.EaseInOut;

		yield return new WaitForSeconds(0.3f);
		
		isAnimating = false;

		yield break;
	}

	void ResetForAnimation()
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
		
		// finishAction runs only after the 0.3-second wait, so PopMenu happens once the Holder is
		// already at zero scale.
		finishAction();
	}

	private void ConnectButtonOnClick()
	{
	}

	private void BackButtonOnClick()
	{
		if (!isAnimating && IsPanelShowing() == true)
		{
			StartCoroutine(
				AnimatedHide(() =>
			    {
					NMenuManager.Manager.PopMenu();
				}));
		}
	}
	
	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}
}
