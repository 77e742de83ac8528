// Stand-in for the ad SDKs (Google Mobile Ads, AppLovin, Vungle): no ad network is reached. An ad
// loads while the device is reachable and plays at once when shown, printing what the viewer sees.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
	}

	public abstract class AdBase
	{
		protected string unitId;
		protected bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		/// <summary>
		/// Loading succeeds or fails at once, on reachability alone, and the event fires before
		/// LoadAd returns, unlike the real SDK, which requests an ad over the network and raises
		/// these events later.
		/// </summary>
		protected void Load()
		{
			loaded = Application.internetReachability != NetworkReachability.NotReachable;
			if (loaded)
			{
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
			}
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		/// <summary>
		/// Plays the loaded ad; no ad is loaded after it until the next LoadAd.
		/// </summary>
		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			Debug.Log("[Ad " + unitId + "] playing");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			Play();
			Debug.Log("[Ad " + unitId + "] closed");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void Play()
		{
		}
	}

	public class InterstitialAd : AdBase
	{
		public InterstitialAd(string adUnitId)
		{
			unitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Load();
		}
	}

	public class RewardBasedVideoAd : AdBase
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		/// <summary>
		/// Stand-in setting, set by tests only: the viewer closes the video before its end.
		/// </summary>
		public static bool ViewerClosesEarly;

		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			unitId = adUnitId;
			Load();
		}

		protected override void Play()
		{
			if (!ViewerClosesEarly)
			{
				OnAdRewarded?.Invoke(this, new Reward());
			}
		}
	}
}

public static class AppLovin
{
	private static bool bInit;
	private static readonly HashSet<string> loaded = new HashSet<string>();

	public static void InitializeSdk()
	{
		bInit = true;
		Debug.Log("[AppLovin] initialized");
	}

	public static void LoadRewardedInterstitial()
	{
		if (bInit)
		{
			loaded.Add("rewarded");
			Debug.Log("[AppLovin] rewarded ad loaded");
		}
	}

	public static bool IsIncentInterstitialReady()
	{
		return loaded.Contains("rewarded");
	}

	/// <summary>
	/// Nothing in this stub loads an interstitial, so this always gives false, whereas the real SDK
	/// gives true once one has been preloaded.
	/// </summary>
	public static bool HasPreloadedInterstitial()
	{
		return loaded.Contains("interstitial");
	}
}

public static class Vungle
{
	private static bool bInit;
	private static readonly HashSet<string> loaded = new HashSet<string>();

	public static event Action onInitializeEvent;

	public static void init(string appId, string[] placements)
	{
		bInit = true;
		Debug.Log("[Vungle] initialized " + appId);
		onInitializeEvent?.Invoke();
	}

	public static void loadAd(string placementId)
	{
		if (bInit)
		{
			loaded.Add(placementId);
			Debug.Log("[Vungle] loaded " + placementId);
		}
	}

	public static bool isAdvertAvailable(string placementId)
	{
		return loaded.Contains(placementId);
	}

	public static void onPause()
	{
		Debug.Log("[Vungle] paused");
	}

	public static void onResume()
	{
		Debug.Log("[Vungle] resumed");
	}
}
