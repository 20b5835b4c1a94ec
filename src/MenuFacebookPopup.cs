/*
 * Shows a popup whose Holder grows from zero to full scale over 0.3 seconds on Show and shrinks
 * back when closed. The close button and the back action share one handler. That handler is
 * ignored while isAnimating is set or the panel isn't showing. After the shrink it pops this menu
 * and opens the high-score or death menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuFacebookPopup : IMenu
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

		// Waiting the tween's full 0.3 seconds keeps isAnimating set until the scale settles, so a
		// close during the grow is ignored.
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
					if (GameData.HitHighscore == true)
					{
						NMenuManager.Manager.DisplayMenuHighScore(false);
					}
					else
					{
						NMenuManager.Manager.OnDeathMenuShow(false);
					}
				}));
		}
	}
	
	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}
}
