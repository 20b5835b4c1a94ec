// Stand-in for the game's native plug-in façade (store, rewarded/interstitial ads, house ads, game services,
// analytics, local notifications). No store, ad network or game service is reachable: billing answers unpaid,
// rewarded videos report watched at once, other ads load nothing, sign-in is refused. What the game is told is
// kept in memory for tests to read; achievements and notifications are logged too.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class PluginInterface
{
	/// <summary>
	/// Number of store products; the game indexes them by position (9, 10, 11 and 13, and the shop's items).
	/// </summary>
	public const int ProductCount = 14;

	/// <summary>
	/// A store product. Price and name come from the store; none has given them, so both stay empty.
	/// </summary>
	public class IAP
	{
		public string displayName = string.Empty;
		public string price = string.Empty;
		public Action onPurchase;
	}

	public static class ProductData
	{
		private static bool purchasesInitialised;

		public static bool PurchasesInitialised
		{
			get
			{
				return purchasesInitialised;
			}
		}

		public static void InitialisePurchases()
		{
			purchasesInitialised = true;
			Debug.Log("[Billing] InitialisePurchases: " + products.Length + " products, no prices from the store");
		}

		internal static void Reset()
		{
			purchasesInitialised = false;
		}
	}

	public class BillingManager
	{
		public void Create()
		{
			Debug.Log("[Billing] Create");
		}

		/// <summary>
		/// The purchase is never paid, so it never completes.
		/// </summary>
		public void RequestPurchase(IAP product)
		{
			Debug.Log("[Billing] RequestPurchase product " + Array.IndexOf(products, product) + ": not paid");
		}

		public void RestorePurchases()
		{
			Debug.Log("[Billing] RestorePurchases: nothing to restore");
		}
	}

	public class UnityAdsManager
	{
		/// <summary>
		/// Called with the zone of each video watched.
		/// </summary>
		public Action<string> OnVideoWatched;

		public void Create()
		{
			Debug.Log("[Video ads] Create");
		}

		public bool VideoAvailable(string zone)
		{
			return true;
		}

		/// <summary>
		/// The video counts as watched at once.
		/// </summary>
		public void ShowVideo(string zone, string tag)
		{
			Debug.Log("[Video ads] ShowVideo " + zone + ": watched");
			if (OnVideoWatched != null)
			{
				OnVideoWatched(zone);
			}
		}
	}

	public class GoogleAdsManager
	{
		public void Create()
		{
			Debug.Log("[Ads] Create: no ad loaded");
		}

		public void ShowIntersitial()
		{
			Debug.Log("[Ads] ShowIntersitial: no ad loaded");
		}
	}

	public class HouseAdManager
	{
		public bool HouseAdsLoaded
		{
			get
			{
				return false;
			}
		}

		public void GetXMLFromServer(bool force)
		{
			Debug.Log("[House ads] GetXMLFromServer: no ad server, none loaded");
		}

		public int houseAdTypeCountActive(string slot)
		{
			return 0;
		}
	}

	public class GameServicesManager
	{
		/// <summary>
		/// Achievement name -> value given when it was last unlocked.
		/// </summary>
		public readonly Dictionary<string, int> Unlocked = new Dictionary<string, int>();

		/// <summary>
		/// Achievement name -> sum of the increments.
		/// </summary>
		public readonly Dictionary<string, int> Incremented = new Dictionary<string, int>();

		public void Create()
		{
			Debug.Log("[Game services] Create");
		}

		public void SignIn()
		{
			Debug.Log("[Game services] SignIn: refused");
		}

		public bool IsSignedIn()
		{
			return false;
		}

		public void ShowAchievements()
		{
			Debug.Log("[Game services] ShowAchievements");
		}

		public void IncrementAchievement(Enum achievement, int steps)
		{
			string key = achievement.ToString();
			int total;
			Incremented.TryGetValue(key, out total);
			Incremented[key] = total + steps;
			Debug.Log("[Game services] IncrementAchievement " + key + " +" + steps);
		}

		public void UnlockAchievement(Enum achievement, int value)
		{
			Unlocked[achievement.ToString()] = value;
			Debug.Log("[Game services] UnlockAchievement " + achievement + " " + value);
		}

		public void UnlockAchievementExact(Enum achievement, int value)
		{
			Unlocked[achievement.ToString()] = value;
			Debug.Log("[Game services] UnlockAchievementExact " + achievement + " " + value);
		}

		/// <summary>
		/// An achievement object of the game's list; its name is its ToString().
		/// </summary>
		public void UnlockAchievement(object achievement)
		{
			Unlocked[achievement.ToString()] = 0;
			Debug.Log("[Game services] UnlockAchievement " + achievement);
		}
	}

	public class GoogleAnalyticsManager
	{
		public readonly List<(string Category, string Action, string Label, long Value)> Events =
			new List<(string Category, string Action, string Label, long Value)>();

		public void Create()
		{
			Debug.Log("[Analytics] Create");
		}

		public void LogEvent(string category, string action, string label, long value)
		{
			Events.Add((category, action, label, value));
			Debug.Log("[Analytics] " + category + " / " + action + " / " + label + " / " + value);
		}
	}

	public class NativeManager
	{
		public readonly List<(int Id, DateTime Time, string Title, string Contents)> Notifications =
			new List<(int Id, DateTime Time, string Title, string Contents)>();

		public void SetNotification(int id, DateTime time, string title, string contents)
		{
			Notifications.Add((id, time, title, contents));
			Debug.Log("[Notifications] set #" + id + " " + time.ToString("ddd yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + ": " + title + ": " + contents);
		}

		public void CancelNotifications()
		{
			Notifications.Clear();
			Debug.Log("[Notifications] cancel all");
		}

		/// <summary>
		/// No other app is installed.
		/// </summary>
		public bool CheckAppInstallation(string bundleId)
		{
			return false;
		}
	}

	public static IAP[] products { get; private set; }
	public static BillingManager BillingInstance { get; private set; }
	public static UnityAdsManager UnityAdsInstance { get; private set; }
	public static GoogleAdsManager GoogleAdsInstance { get; private set; }
	public static HouseAdManager HouseAdInstance { get; private set; }
	public static GameServicesManager GameServicesInstance { get; private set; }
	public static GoogleAnalyticsManager GoogleAnalyticsInstance { get; private set; }
	public static NativeManager NativeInstance { get; private set; }

	static PluginInterface()
	{
		Reset();
	}

	/// <summary>
	/// Host and tests: fresh services and products (no listeners, nothing recorded), as at start-up.
	/// </summary>
	public static void Reset()
	{
		products = new IAP[ProductCount];
		for (int i = 0; i < ProductCount; i++)
		{
			products[i] = new IAP();
		}
		ProductData.Reset();
		BillingInstance = new BillingManager();
		UnityAdsInstance = new UnityAdsManager();
		GoogleAdsInstance = new GoogleAdsManager();
		HouseAdInstance = new HouseAdManager();
		GameServicesInstance = new GameServicesManager();
		GoogleAnalyticsInstance = new GoogleAnalyticsManager();
		NativeInstance = new NativeManager();
	}
}
