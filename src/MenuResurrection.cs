/*
 * Runs the revive offer shown after the player dies, with a paid option, a free option and a
 * three-second countdown. Show() sets which buttons appear from PlayerData.Revived, works out the
 * gem cost and starts AnimatedShow, which scales the panel in and then starts one of two countdown
 * coroutines. Each way out (paying gems, a free revive, or the countdown ending) clears m_Showing.
 * Pending coroutines check that flag before they act, so only the first outcome resurrects the
 * player or sends them to the death menu.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuResurrection : IMenu
{
	public tk2dTextMesh[] texts;
	private bool canPlayAudio;
	public static int resurrectionCost = 1;
	private float timeInCountdown;
	private bool m_Animating;
	private const float TIME_ALLOWED = 3f;
	public tk2dTextMesh GemsCostTextFront;
	public tk2dTextMesh GemsCostTextBack;
	public Material CountdownTimerSpriteMat;
	public GameObject CountdownHand;
	public GameObject ScaleParent;
	public GameObject BackgroundLarge;
	public GameObject BackgroundSmall;
	public GameObject Countdown;
	public tk2dTextMesh CurrentGems;
	public tk2dUIItem ButtonSaveMe;
	public tk2dUIItem ButtonTutorial;
	public tk2dUIItem ButtonVideo;
	public tk2dUIItem TapToSkip;
	private bool m_Showing;
	private bool m_Paused;
	private GamePlayer m_GamePlayer;
	private float originalCountdownScaleX;
	public GameObject GemButton;
	public GameObject TutorialButton;
	public GameObject VideoButton;
	public GameObject CurrentGemsObject;
	
	/// <summary>
	/// Copied by index into texts when the object wakes, so the order must match the order of the
	/// texts array.
	/// </summary>
	private string[] strs = new string[]{
		"救救我","救救我","救救我","救救我","救救我","免费","救救我","免费"	
	};

	private void Awake()
	{
		this.InitTextByLanguage();
	}

	private void InitTextByLanguage()
	{
		int count = this.texts.Length;
		for (int i = 0; i < count; i++)
		{
			this.texts[i].text = this.strs[i];
		}
	}

	private void Start()
	{
		this.ButtonSaveMe.OnClick += this.ButtonSaveMeOnClick;
		this.TapToSkip.OnClick += this.TapToSkipOnClick;
		this.ButtonVideo.OnClick += this.ButtonVideoOnClick;
		this.ButtonTutorial.OnClick += this.ButtonTutorialOnClick;
		this.m_GamePlayer = (UnityEngine.Object.FindObjectOfType(typeof(GamePlayer)) as GamePlayer);
		PluginInterface.UnityAdsInstance.OnVideoWatched += this.VideoWatched;
	}

	private void ButtonSaveMeOnClick()
	{
		// When the player cannot afford the cost, the not-enough-gems menu opens, but the wait
		// below still starts so the revive can finish once gems are bought.
		if (MenuResurrection.resurrectionCost > GameData.GemsToSpend)
		{
			NMenuManager.Manager.m_MenuNotEnoughGems.GemsNeeded = MenuResurrection.resurrectionCost;
			NMenuManager.Manager.DisplayNotEnoughGemsMenu();
		}
		base.StartCoroutine(this.WaitOnGemsPurchased());
	}

	private void ButtonVideoOnClick()
	{
		if (PluginInterface.UnityAdsInstance.VideoAvailable("rewardedVideoZoneGem"))
		{
			// Counting a video revive as bought doubles the cost the next time Show() runs.
			GameData.BoughtResurrectionsThisRun++;
			base.StartCoroutine(this.FreeRevive());
			PluginInterface.UnityAdsInstance.ShowVideo("ressurection", "ressurection");
		}
	}

	private void ButtonTutorialOnClick()
	{
		base.StartCoroutine(this.FreeRevive());
	}

	private void TapToSkipOnClick()
	{
		// Pushing the counter to the limit makes the running countdown loop exit on its next
		// check, as if time had run out.
		this.timeInCountdown = MenuResurrection.TIME_ALLOWED;
	}

	/// <summary>
	/// Reloads GemsToSpend from PlayerData.Gems, then polls each frame until GemsToSpend covers the
	/// cost. It gives up silently if the menu stops showing first. It then waits for any message
	/// box to close before charging the gems and resurrecting.
	/// </summary>
	private IEnumerator WaitOnGemsPurchased()
	{
		GameData.GemsToSpend = PlayerData.Gems;
		while (MenuResurrection.resurrectionCost > GameData.GemsToSpend)
		{
			if (!this.m_Showing)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(0.1f);
		while (AVMsgBox.IsShowingDialog())
		{
			yield return new WaitForEndOfFrame();
		}
		if (this.m_Showing)
		{
			PlayerData.Gems -= MenuResurrection.resurrectionCost;
			GameData.GemsToSpend = PlayerData.Gems;
			this.m_Showing = false;
			GameData.BoughtResurrectionsThisRun++;
			NMenuManager.Manager.m_MenuNotEnoughGems.GotEnoughGems = true;
			this.m_GamePlayer.OnMenuResurrect();
			NMenuManager.Manager.PopMenu();
			this.canPlayAudio = false;
			GameAudioController.StopGameOverTimer();
		}
		yield break;
	}

	private IEnumerator FreeRevive()
	{
		while (AVMsgBox.IsShowingDialog())
		{
			yield return new WaitForEndOfFrame();
		}
		if (this.m_Showing)
		{
			PlayerData.Revived = true;
			this.m_Showing = false;
			this.m_GamePlayer.OnMenuResurrect();
			NMenuManager.Manager.PopMenu();
			this.canPlayAudio = false;
			GameAudioController.StopGameOverTimer();
		}
		yield break;
	}

	/// <summary>
	/// Stops the countdown sound whenever the menu is hidden, whatever path hid it.
	/// </summary>
	public override void Hide()
	{
		base.Hide();
		this.canPlayAudio = false;
		GameAudioController.StopGameOverTimer();
	}

	public override void Show()
	{
		base.Show();
		this.canPlayAudio = true;
		if (PlayerData.Revived)
		{
			this.GemButton.SetActive(true);
			this.TutorialButton.SetActive(false);
			this.CurrentGemsObject.SetActive(true);
			this.VideoButton.SetActive(false);
			this.BackgroundLarge.SetActive(false);
			this.BackgroundSmall.SetActive(true);
			this.Countdown.SetActive(true);
		}
		else
		{
			this.BackgroundLarge.SetActive(false);
			this.BackgroundSmall.SetActive(true);
			this.GemButton.SetActive(false);
			this.VideoButton.SetActive(false);
			this.TutorialButton.SetActive(true);
			this.CurrentGemsObject.SetActive(true);
			this.Countdown.SetActive(true);
		}
		if (this.canPlayAudio)
		{
			GameAudioController.PlayGameOverTimer();
		}
		// The cost doubles for each resurrection already bought this run: with two bought it is 1
		// × 2 × 2 = 4 gems.
		MenuResurrection.resurrectionCost = 1;
		for (int i = 0; i < GameData.BoughtResurrectionsThisRun; i++)
		{
			MenuResurrection.resurrectionCost *= 2;
		}
		this.GemsCostTextFront.text = MenuResurrection.resurrectionCost.ToString("N0");
		this.GemsCostTextBack.text = MenuResurrection.resurrectionCost.ToString("N0");
		this.m_Paused = false;
		this.m_Showing = true;
		this.CurrentGems.text = GameData.GemsToSpend + string.Empty;
		base.StartCoroutine(this.AnimatedShow());
	}

	/// <summary>
	/// While m_Animating is set, during the 0.3-second scale-in, BackButtonOnClick does nothing, so
	/// the menu cannot be dismissed mid-tween.
	/// </summary>
	private IEnumerator AnimatedShow()
	{
		this.m_Animating = true;
		this.ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		TweenScale scaleTween = TweenScale.Begin(this.ScaleParent, 0.3f, Vector3.one);
		scaleTween.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.3f);
		if (PlayerData.Revived)
		{
			base.StartCoroutine(this.CountdownMenu());
		}
		else
		{
			base.StartCoroutine(this.JustCountdownClock());
		}
		this.m_Animating = false;
		yield break;
	}

	/// <summary>
	/// Runs the clock with no timeout action. Only the tutorial button is active here, so its loop
	/// ending leaves the menu open.
	/// </summary>
	private IEnumerator JustCountdownClock()
	{
		this.timeInCountdown = 0f;
		while (this.timeInCountdown < MenuResurrection.TIME_ALLOWED)
		{
			if (!this.m_Paused && !NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing())
			{
				this.timeInCountdown += Time.deltaTime;
				// The shader cutoff goes from 1.01 at zero seconds, to 0.51 at 1.5 seconds, to
				// 0.01 at three seconds. The hand turns with it, from 273.6 degrees down to about
				// -86 degrees.
				float value = 1.01f - this.timeInCountdown / MenuResurrection.TIME_ALLOWED;
				this.CountdownTimerSpriteMat.SetFloat("_Cutoff", value);
				this.CountdownHand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, value * 360f - 90f));
				this.ScaleParent.SetActive(true);
			}
			yield return new WaitForEndOfFrame();
		}
		yield break;
	}

	private IEnumerator CountdownMenu()
	{
		this.timeInCountdown = 0f;
		bool stoppedSound = false;
		while (this.timeInCountdown < MenuResurrection.TIME_ALLOWED)
		{
			// Time only runs while no pause, gem panel or message box is up. While either overlay
			// is up, the sound stops and the panel is hidden.
			if (!this.m_Paused && !NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing() && !AVMsgBox.IsShowingDialog())
			{
				// The sound is restarted after an overlay closes only if it was stopped for that
				// overlay and audio is still allowed.
				if (stoppedSound && this.IsPanelShowing() && this.canPlayAudio)
				{
					GameAudioController.PlayGameOverTimer();
					stoppedSound = false;
				}
				this.timeInCountdown += Time.deltaTime;
				float value = 1.01f - this.timeInCountdown / MenuResurrection.TIME_ALLOWED;
				this.CountdownTimerSpriteMat.SetFloat("_Cutoff", value);
				this.CountdownHand.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, value * 360f - 90f));
				this.ScaleParent.SetActive(true);
			}
			else if (NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing() || AVMsgBox.IsShowingDialog())
			{
				GameAudioController.StopGameOverTimer();
				stoppedSound = true;
				this.ScaleParent.SetActive(false);
			}
			yield return new WaitForEndOfFrame();
		}
		// A revive that already happened cleared m_Showing, so timing out afterward does not also
		// send the player to the death menu.
		if (this.m_Showing)
		{
			this.BackButtonOnClick();
		}
		yield break;
	}

	private IEnumerator AnimatedHide(Action finishAction)
	{
		this.canPlayAudio = false;
		GameAudioController.StopGameOverTimer();
		this.m_Animating = true;
		finishAction();
		this.m_Animating = false;
		yield break;
	}

	private void BackButtonOnClick()
	{
		if (!this.m_Animating)
		{
			// Cancels the countdown and any pending gem wait before leaving, so neither can
			// resurrect the player after the death menu opens.
			base.StopAllCoroutines();
			this.m_Showing = false;
			GameAudioController.PlayMenuBack();
			base.StartCoroutine(this.AnimatedHide(delegate()
			{
				NMenuManager.Manager.PopMenu();
				this.m_GamePlayer.SendToDeathMenu();
			}));
		}
	}
	public override void OnBackButtonPressed()
	{
		this.BackButtonOnClick();
	}

	private void VideoWatched(string zone)
	{
		// Matches the placement name passed to ShowVideo by prefix and only raises the
		// GameData.WatchingVid flag; the revive itself comes from FreeRevive.
		if (zone != null && zone.StartsWith("ressurection"))
		{
			GameData.WatchingVid = true;
		}
	}

	private IEnumerator ResumeGame()
	{
		yield return new WaitForEndOfFrame();
		NMenuManager.Manager.ResumeGame();
		yield break;
	}
}
