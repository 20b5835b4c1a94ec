/*
 * Offers free coins through one-time 750-coin rewards for the Facebook and Twitter buttons, a
 * rewarded video ad, and shortcuts into the shop's coin or gem section. Awake fills the fixed
 * labels, Start wires the button handlers, and Show refreshes the coin and gem balances and hides
 * each social offer already claimed. Claiming a social reward adds to GameData.CoinsToSpend,
 * copies the total into PlayerData.Coins, sets the matching liked flag to 1 and hides its holder.
 * Leaving through back, coins or gems runs AnimatedHide, which invokes its callback at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuFreeCoinGem : IMenu
{
	public tk2dTextMesh[] texts;
	public tk2dUIItem Back;
	public tk2dUIItem GemsCoins;
	public tk2dUIItem WatchVideo;
	public tk2dUIItem LikeFacebook;
	public tk2dUIItem LikeTwitter;
	public tk2dUIItem Coins;
	public tk2dUIItem Gems;
	public tk2dTextMesh CurrentGems;
	public tk2dTextMesh CurrentCoins;
	public tk2dTextMesh FacebookRewardFront;
	public tk2dTextMesh FacebookRewardBack;
	public tk2dTextMesh TwitterRewardFront;
	public tk2dTextMesh TwitterRewardBack;
	public tk2dTextMesh VideoAdRewardFront;
	public tk2dTextMesh VideoAdRewardBack;
	public GameObject FacebookHolder;
	public GameObject TwitterHolder;
	public GameObject VideoAdHolder;

	/// <summary>
	/// Indexed in step with texts, so texts must hold no more than three entries or
	/// InitTextByLanguage throws IndexOutOfRangeException.
	/// </summary>
	private string[] strs = {"免费金币和钻石", "看视频", "看视频"};

	private bool m_Animating = false;

	void Awake()
	{
		InitTextByLanguage();
	}

	void InitTextByLanguage()
	{
		var len = texts.Length;
		for (int i = 0; i < len; i++)
		{
			texts[i].text = strs[i];
		}	
	}
	
	void Start()
	{
		Back.OnClick += BackButtonOnClick;
		GemsCoins.OnClick += GemCoinsOnClick;
		WatchVideo.OnClick += WatchVideoOnClick;
		LikeFacebook.OnClick += LikeFacebookOnClick;
		LikeTwitter.OnClick += LikeTwitterOnClick;
		Coins.OnClick += CoinsOnClick;
		Gems.OnClick += GemsOnClick;
	}
	
	public override void Show()
	{
		base.Show();
		
		// N0 formats with group separators and no decimals, e.g. 12345 becomes 12,345 under an
		// English culture.
		CurrentGems.text = GameData.GemsToSpend.ToString("N0");
		CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
		
		// Front and back meshes get identical text; the 750 shown matches the coins the like
		// handlers actually grant.
		FacebookRewardFront.text = "Get " + 750;
		FacebookRewardBack.text = FacebookRewardFront.text;
		TwitterRewardFront.text = "Get " + 750;
		TwitterRewardBack.text = TwitterRewardFront.text;
		VideoAdRewardFront.text = "Get " + 1;
		VideoAdRewardBack.text = VideoAdRewardFront.text;
		
		// A flag of 1 means the reward was already claimed, so the offer is hidden; any other
		// value shows it.
		if (PlayerData.FacebookLiked == 1)
		{
			FacebookHolder.SetActive(false);
		}
		else
		{
			FacebookHolder.SetActive(true);
		}
		
		if (PlayerData.TwitterLiked == 1)
		{
			TwitterHolder.SetActive(false);
		}
		else
		{
			TwitterHolder.SetActive(true);
		}
	}
	
	void Update()
	{
	}
	
	private IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;
		
		m_Animating = false;
		
		finishAction();

		yield break;
	}
	
	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}

	private void BackButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine
			(
				AnimatedHide
				(() =>
				{
					NMenuManager.Manager.PopMenu();
					GameAudioController.PlayMenuForward();
				})
			);
		}
	}
	
	private void WatchVideoOnClick()
	{
		PluginInterface.UnityAdsInstance.ShowVideo("rewardedVideoZoneGem", "rewardedVideoZoneGem");
	}
	
	private void LikeFacebookOnClick()
	{
		PlayerData.FacebookLiked = 1;
		CurrentGems.text = GameData.GemsToSpend.ToString("N0");
		CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
		// The balance grows in GameData first and is then copied into PlayerData.Coins, e.g. 1,000
		// coins become 1,750 in both.
		GameData.CoinsToSpend += 750;
		PlayerData.Coins = GameData.CoinsToSpend;
		CurrentGems.text = GameData.GemsToSpend.ToString("N0");
		CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
		FacebookHolder.SetActive(false);
		

		// The reward message opens only if no other dialog is up; the coins are granted either
		// way.
		if (AVMsgBox.IsShowingDialog() == false)
		{
			AVMsgBox.Show
			(
					"奖励 ", "你挣了 " + 750 + " 金币!", AVMsgBoxType.OK, 
				(AVMsgBoxResponse response) =>
				{
					
				}
			);
		}
	}
	
	private void LikeTwitterOnClick()
	{
		PlayerData.TwitterLiked = 1;
		GameData.CoinsToSpend += 750;
		PlayerData.Coins = GameData.CoinsToSpend;
		CurrentGems.text = GameData.GemsToSpend.ToString("N0");
		CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
		TwitterHolder.SetActive(false);

		if (AVMsgBox.IsShowingDialog() == false)
		{
			AVMsgBox.Show
			(
				"奖励 ", "你挣了 " + 750 + " 金币!", AVMsgBoxType.OK, 
				(AVMsgBoxResponse response) =>
				{
					
				}
			);
		}
	}
	
	private void GemCoinsOnClick()
	{
		
	}
	
	private void CoinsOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(
				AnimatedHide(() =>
             	{
             	    // Opens the shop on its coin or gem section, with this menu's name passed as the
             	    // source.
             	    NMenuManager.Manager.DisplayShopMenu(NMenuManager.coin, "Free Coin Gem");
             	}));
		}
	}
	
	private void GemsOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(
				AnimatedHide(() =>
             	{
             	    NMenuManager.Manager.DisplayShopMenu(NMenuManager.gem, "Free Coin Gem");
             	}));
		}
	}

	public override void Hide()
	{
		base.Hide();
	}
}
