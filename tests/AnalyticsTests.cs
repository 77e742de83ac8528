using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class AnalyticsTests
{
	[Fact]
	public void GameSendsItsOwnEvents()
	{
		Fresh.Run(OwnEvents, Game.NewDir());
	}

	static void OwnEvents(string dir)
	{
		Game.Start(dir);
		Assert.Equal(new[] { "app_open" }, FirebaseAnalytics.Sent);
		Game.Find<AdsMgr>().TestUAGold();
		EngineHost.Advance(1);
		Assert.Equal(new[] { "EventNewDay cnt_newres=0 lv_cook=1", "EventShowAds ads_zone=shop_gold", "EventGetCard-14-1" }, Analytics.Sent);
		Assert.Equal(new[] { "app_open", "EventGetCard-14-1" }, FirebaseAnalytics.Sent);
	}

	[Fact]
	public void CookLevelIsSentOnListedLevelsOnly()
	{
		Fresh.Run(CookLevels, Game.NewDir());
	}

	static void CookLevels(string dir)
	{
		// Sets playData directly with no game started; level 5 is sent to both services and level
		// 4 to neither, and only Unity Analytics gets the restaurant count.
		TCDataMgr.playData = new PlayData { CookLevel = 5, NewResCount = 2 };
		AnalyticsMgr.EventCookLv();
		TCDataMgr.playData.CookLevel = 4;
		AnalyticsMgr.EventCookLv();
		Assert.Equal(new[] { "EventCookLv lv_cook=5 cnt_newres=2" }, Analytics.Sent);
		Assert.Equal(new[] { "EventCookLv lv_cook=5" }, FirebaseAnalytics.Sent);
	}
}
