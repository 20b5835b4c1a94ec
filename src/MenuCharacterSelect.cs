/*
 * Rider and bike browser. m_ShowingBikes chooses which list the Previous, Next, buy and select
 * buttons act on. m_RiderIndex and m_BikeIndex each keep their own place, so switching tabs
 * returns to where that list was left. Every change goes through Refresh, which rebuilds the
 * preview model, the texts and which buttons show. A purchase goes through NMenuManager and on
 * success unlocks and selects the item; too few coins opens the coin shop, and too few gems opens
 * the not-enough-gems panel.
 */
using UnityEngine;

/// <summary>
/// Browse the riders and the bikes (CharacterData and BikeData lists), buy a locked one with coins
/// or gems at its price, or select an unlocked one. A rider's Price holds its coin price and, as a
/// negative entry, its gem price; a bike has a coin price only.
/// </summary>
public class MenuCharacterSelect : IMenu
{
	public tk2dUIItem PreviousButton;

	public tk2dUIItem NextButton;

	public tk2dUIItem RidersButton;

	public tk2dUIItem BikesButton;

	public tk2dUIItem BuyCoinsButton;

	public tk2dUIItem BuyGemsButton;

	public tk2dUIItem SelectButton;

	public tk2dUIItem BackButton;

	public tk2dTextMesh NameText;

	public tk2dTextMesh PriceText;

	public tk2dTextMesh StatusText;

	public tk2dTextMesh CoinsText;

	public tk2dTextMesh GemsText;

	public GameObject CharacterHolder;

	private bool m_ShowingBikes;

	private int m_RiderIndex;

	private int m_BikeIndex;

	private GameObject m_Preview;

	private void Start()
	{
		PreviousButton.OnClick += PreviousOnClick;
		NextButton.OnClick += NextOnClick;
		RidersButton.OnClick += RidersOnClick;
		BikesButton.OnClick += BikesOnClick;
		BuyCoinsButton.OnClick += BuyCoinsOnClick;
		BuyGemsButton.OnClick += BuyGemsOnClick;
		SelectButton.OnClick += SelectOnClick;
		BackButton.OnClick += BackButtonOnClick;
	}

	public override void Show()
	{
		base.Show();
		// Opens on the rider and bike in use.
		m_ShowingBikes = false;
		// The selected IDs are expected to be in the lists, since IndexOf gives -1 for a missing
		// entry, and CurrentRider and CurrentBike index the lists directly.
		m_RiderIndex = CharacterData.CharacterDataList.IndexOf(CharacterData.GetDataForID(PlayerData.CharacterSelected));
		m_BikeIndex = BikeData.BikeDataList.IndexOf(BikeData.GetDataForID(PlayerData.BikeSelected));
		Refresh();
	}

	/// <summary>
	/// Turns the rider list to the given rider.
	/// </summary>
	public void InitScroll(int characterId)
	{
		m_ShowingBikes = false;
		// Only the rider list moves here; m_BikeIndex keeps its place.
		m_RiderIndex = CharacterData.CharacterDataList.IndexOf(CharacterData.GetDataForID(characterId));
		Refresh();
	}

	/// <summary>
	/// Builds the preview model of a rider in the given costume.
	/// </summary>
	public void MakeCharacter(int characterId, int costume)
	{
		MakePreview(BMXCharaceBikeManager.Instance.GetCharacter(characterId, costume));
	}

	private void MakePreview(BMXCharacterAssetData asset)
	{
		// Only one preview exists at a time: the previous one is destroyed before the next is
		// built.
		if (m_Preview != null)
		{
			Destroy(m_Preview);
		}
		// The asset is loaded only when it is not loaded yet.
		if (!asset.IsLoaded())
		{
			asset.Load();
		}
		m_Preview = Instantiate(asset.ObjectData);
		m_Preview.transform.parent = CharacterHolder.transform;
		// The preview sits at the holder's origin, so CharacterHolder's transform decides where it
		// stands.
		m_Preview.transform.localPosition = Vector3.zero;
	}

	private CharacterData CurrentRider
	{
		get
		{
			return CharacterData.CharacterDataList[m_RiderIndex];
		}
	}

	private BikeData CurrentBike
	{
		get
		{
			return BikeData.BikeDataList[m_BikeIndex];
		}
	}

	private bool CurrentUnlocked
	{
		get
		{
			// Riders are checked with costume 0, the same costume used for the preview, purchase
			// and selection.
			return m_ShowingBikes ? CurrentBike.IsUnlocked : CurrentRider.IsUnlocked(0);
		}
	}

	private int CoinPrice()
	{
		if (m_ShowingBikes)
		{
			return CurrentBike.Price;
		}
		// The first positive entry of Price is the coin price. For example, Price {5000, -20}
		// gives 5000, and with no positive entry the result is 0, which hides the coins button.
		foreach (int price in CurrentRider.Price)
		{
			if (price > 0)
			{
				return price;
			}
		}
		return 0;
	}

	private int GemPrice()
	{
		if (!m_ShowingBikes)
		{
			// Gem prices are stored negative, so the first negative entry is flipped: {5000, -20}
			// gives 20. Bikes always give 0.
			foreach (int price in CurrentRider.Price)
			{
				if (price < 0)
				{
					return -price;
				}
			}
		}
		return 0;
	}

	private void Refresh()
	{
		bool unlocked = CurrentUnlocked;
		int coinPrice = CoinPrice();
		int gemPrice = GemPrice();
		bool selected;
		if (m_ShowingBikes)
		{
			NameText.text = CurrentBike.Name;
			selected = CurrentBike.IsEquipped;
			MakePreview(BMXCharaceBikeManager.Instance.GetBike(CurrentBike.CharacterId, 0));
		}
		else
		{
			NameText.text = CurrentRider.Name;
			selected = PlayerData.CharacterSelected == CurrentRider.CharacterId;
			MakeCharacter(CurrentRider.CharacterId, 0);
		}
		if (unlocked)
		{
			PriceText.text = string.Empty;
			StatusText.text = selected ? "已选择" : "已解锁";
		}
		else
		{
			// With coin price 5000 and gem price 20, the text shows the coin part, then " / " and
			// the gem part, each formatted N0; with a gem price of 0, only the coin part shows.
			PriceText.text = coinPrice.ToString("N0") + " 金币" + ((gemPrice > 0) ? (" / " + gemPrice.ToString("N0") + " 钻石") : string.Empty);
			StatusText.text = "未解锁";
		}
		// Each buy button shows only for a locked item that has that kind of price; Select shows
		// only for an unlocked item not in use.
		BuyCoinsButton.gameObject.SetActive(!unlocked && coinPrice > 0);
		BuyGemsButton.gameObject.SetActive(!unlocked && gemPrice > 0);
		SelectButton.gameObject.SetActive(unlocked && !selected);
		CoinsText.text = PlayerData.Coins.ToString("N0");
		GemsText.text = PlayerData.Gems.ToString("N0");
	}

	private void PreviousOnClick()
	{
		Step(-1);
	}

	private void NextOnClick()
	{
		Step(1);
	}

	private void Step(int direction)
	{
		// The list wraps round at both ends.
		if (m_ShowingBikes)
		{
			int count = BikeData.BikeDataList.Count;
			// Adding count keeps the sum non-negative before the modulo: with count 10, stepping
			// back from 0 gives (0 - 1 + 10) % 10 = 9.
			m_BikeIndex = (m_BikeIndex + direction + count) % count;
		}
		else
		{
			int count = CharacterData.CharacterDataList.Count;
			m_RiderIndex = (m_RiderIndex + direction + count) % count;
		}
		Refresh();
	}

	private void RidersOnClick()
	{
		m_ShowingBikes = false;
		Refresh();
	}

	private void BikesOnClick()
	{
		m_ShowingBikes = true;
		Refresh();
	}

	private void BuyCoinsOnClick()
	{
		int price = CoinPrice();
		// A click does nothing when the item is already unlocked or has no coin price.
		if (CurrentUnlocked || price <= 0)
		{
			return;
		}
		// Too few coins opens the shop's coin section instead.
		if (NMenuManager.Manager.CanSpendAmountAndPurchase(price) == NMenuManager.PurchaseResult.HAS_ENOUGH_GOLD)
		{
			UnlockAndSelect();
		}
		else
		{
			NMenuManager.Manager.DisplayShopMenu(NMenuManager.coin, "CharacterSelect");
		}
	}

	private void BuyGemsOnClick()
	{
		int price = GemPrice();
		if (CurrentUnlocked || price <= 0)
		{
			return;
		}
		// Any result other than HAS_ENOUGH_GEMS counts as a shortfall.
		if (NMenuManager.Manager.CanSpendGemAmountAndPurchase(price) == NMenuManager.PurchaseResult.HAS_ENOUGH_GEMS)
		{
			UnlockAndSelect();
		}
		else
		{
			// GemsNeeded must be set before the panel shows, because MenuNotEnoughGems.Show writes
			// it into its text; a price of 20 with 5 gems asks for 15.
			NMenuManager.Manager.m_MenuNotEnoughGems.GemsNeeded = price - PlayerData.Gems;
			NMenuManager.Manager.DisplayNotEnoughGemsMenu();
		}
	}

	private void UnlockAndSelect()
	{
		if (m_ShowingBikes)
		{
			CurrentBike.UnlockAndSelect();
		}
		else
		{
			CurrentRider.UnlockAndSelect(0);
		}
		// Refresh shows the item just bought as unlocked and selected, and updates the coin and
		// gem counts.
		Refresh();
	}

	private void SelectOnClick()
	{
		if (m_ShowingBikes)
		{
			CurrentBike.SetAsSelected();
		}
		else
		{
			CurrentRider.SetAsSelected(0);
		}
		Refresh();
	}

	private void BackButtonOnClick()
	{
		GameAudioController.PlayMenuBack();
		NMenuManager.Manager.PopMenu();
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}
}
