using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests
{
	[Fact]
	public void RewardedAdPaysTheShopAndIsCounted()
	{
		string dir = Game.NewDir();
		Fresh.Run(WatchDiamondAd, dir);
		// The second run reads the saved ad count and the showadscnt preference, both 1 after one
		// watched ad.
		Assert.Equal("1 1", Fresh.Run(CountsAfterRestart, dir));
	}

	static void WatchDiamondAd(string dir)
	{
		Game.Start(dir);
		AdsMgr ads = Game.Find<AdsMgr>();
		Assert.True(AppLovinManager.GetAdsAvailable() && IVVungleManager.GetAdsAvailable());
		ads.TestUADia();
		// The cover blocks the game while the ad plays and is gone a second later, once the shop
		// reward of 5 has lifted 100 diamonds to 105.
		Assert.True(ads.goCoverAds.activeSelf);
		EngineHost.Advance(1);
		Assert.False(ads.goCoverAds.activeSelf);
		Assert.Equal("105", Game.Find<UIGame>().lblDiamond.text);
		Assert.Equal(1UL, Singleton<TCDataMgr>.Instance.iCardAllCount);
		Assert.Equal(1, Singleton<TCDataMgr>.Instance.achieveDataList[4].IHave);
		Assert.Equal("1/1", Game.Find<AchieveItem>(4).lblProgress.text);
		Assert.Equal(new[] { LBACGCMgr.AchieveID + "3 100" }, Social.Reported);
	}

	static string CountsAfterRestart(string dir)
	{
		Game.Start(dir);
		return TCDataMgr.playData.AdsCount + " " + PlayerPrefs.GetInt("showadscnt");
	}

	[Fact]
	public void InterstitialCoversTheGameWhilePlaying()
	{
		Fresh.Run(ShowInterstitial, Game.NewDir());
	}

	static void ShowInterstitial(string dir)
	{
		Game.Start(dir);
		AdsMgr ads = Game.Find<AdsMgr>();
		ads.ShowInterstitial(AdsMgr.AD_Admob);
		Assert.True(ads.goCoverAds.activeSelf);
		EngineHost.Advance(0.5);
		Assert.False(ads.goCoverAds.activeSelf || AdsMgr.B_ADS_PLAY);
		Application.internetReachability = NetworkReachability.NotReachable;
		// With no network the interstitial is skipped, so no cover is raised.
		ads.ShowInterstitial(AdsMgr.AD_Admob);
		Assert.False(ads.goCoverAds.activeSelf);
	}

	[Fact]
	public void ClosingTheAdEarlyFailsWithAMessage()
	{
		Fresh.Run(CloseEarly, Game.NewDir());
	}

	static void CloseEarly(string dir)
	{
		Game.Start(dir);
		RewardBasedVideoAd.ViewerClosesEarly = true;
		Game.Find<AdsMgr>().TestUADia();
		EngineHost.Advance(1);
		Assert.Equal(100UL, TCDataMgr.playData.Diamond);
		Assert.Equal(0UL, TCDataMgr.playData.AdsCount);
		Assert.Equal(LocalizationText.GetText("msg_adsfail"), Game.Find<UIGame>().lblMessage.text);
	}

	[Fact]
	public void WithNoAdOnlyThirtyShownAdsStillPay()
	{
		Fresh.Run(NoAd, Game.NewDir());
	}

	static void NoAd(string dir)
	{
		Application.persistentDataPath = dir;
		// Set before Start so the game reads a count of 30 shown ads.
		PlayerPrefs.SetInt("showadscnt", 30);
		Game.Start(dir);
		Application.internetReachability = NetworkReachability.NotReachable;
		AdsMgr ads = Game.Find<AdsMgr>();
		// Without network this still pays 5 while showadscnt is 30 and leaves the count at 30;
		// after ResetAdsCnt sets it to 0 the same call fails with the message.
		ads.TestUADia();
		Assert.Equal(105UL, TCDataMgr.playData.Diamond);
		Assert.Equal(30, PlayerPrefs.GetInt("showadscnt"));
		ads.ResetAdsCnt();
		ads.TestUADia();
		Assert.Equal(105UL, TCDataMgr.playData.Diamond);
		Assert.Equal(LocalizationText.GetText("msg_adsfail"), Game.Find<UIGame>().lblMessage.text);
		Assert.Equal(0, PlayerPrefs.GetInt("showadscnt"));
	}

	[Fact]
	public void EachRewardTypeReachesItsOwner()
	{
		Fresh.Run(RewardTypes, Game.NewDir());
	}

	static void RewardTypes(string dir)
	{
		Game.Start(dir);
		AdsMgr ads = Game.Find<AdsMgr>();
		UIGame ui = Game.Find<UIGame>();
		string adsfail = LocalizationText.GetText("msg_adsfail");
		// 종류, 성공, 건너뜀, 실패 때 받는 다이아
		int[][] cases = {
			new[] { AdsMgr.ADS_TYPE_FAIRY, 20, 10, 10 },
			new[] { AdsMgr.ADS_TYPE_SHOP, 5, 0, 0 },
			new[] { AdsMgr.ADS_TYPE_SURPRISE, 20, 0, 0 },
			new[] { AdsMgr.ADS_TYPE_RES, 30, 0, 0 },
			new[] { AdsMgr.ADS_TYPE_AUTOCOOK, 20, 0, 0 },
		};
		// The sums build on each other: a success pays c[1], a following Skip adds c[2] and a Fail
		// adds c[3], so only the fairy row pays on skip and fail, and only Fail sets the failure
		// message.
		foreach (int[] c in cases)
		{
			ulong diamond = TCDataMgr.playData.Diamond;
			ads.ShowRewardAds(AdsMgr.AD_Admob, c[0], "zone", 1);
			EngineHost.Advance(1);
			Assert.Equal(diamond + (ulong)c[1], TCDataMgr.playData.Diamond);
			// Cleared so the next check shows that Skip leaves no failure message behind.
			ui.lblMessage.text = "";
			ads.OnAdsFinished(AdsMgr.eAdsFinish.Skip);
			Assert.Equal(diamond + (ulong)(c[1] + c[2]), TCDataMgr.playData.Diamond);
			Assert.NotEqual(adsfail, ui.lblMessage.text);
			ads.OnAdsFinished(AdsMgr.eAdsFinish.Fail);
			Assert.Equal(diamond + (ulong)(c[1] + c[2] + c[3]), TCDataMgr.playData.Diamond);
			Assert.Equal(adsfail, ui.lblMessage.text);
		}
		// The rewards also leave the fairy panel and the DrinkMgr reward panel open.
		Assert.True(ui.goFairyRPanel.activeSelf && Game.Find<DrinkMgr>().goRewardPanel.activeSelf);
	}
}
