/*
 * Builds in code what the Unity scene would hold: one GameMgr object carrying every manager, plus
 * the labels, panels and list parts they reference, and hands this build to EngineHost.LoadScene.
 * LoadScene runs Build while loading, so every field is wired before any Awake runs. Awake follows
 * the order in which components are added, so ConnectDBMgr, added first, fills TCDataMgr before
 * the other managers wake. Make, Hidden and Items create named components, inactive objects and
 * attendance day rows.
 */
using UnityEngine;

/// <summary>
/// 게임 씬: Unity 씬이 들고 있는 오브젝트를 코드로 만들어 필드를 잇고 엔진에 올린다
/// </summary>
public static class GameScene
{
	public static void Load()
	{
		EngineHost.LoadScene(Build);
	}

	static void Build()
	{
		// 매니저 (DB 가 먼저 Awake 해서 데이터를 채운다)
		GameObject go = new GameObject("GameMgr");
		ConnectDBMgr db = go.AddComponent<ConnectDBMgr>();
		UIGame ui = go.AddComponent<UIGame>();
		AdsMgr ads = go.AddComponent<AdsMgr>();
		AchieveMgr achieve = go.AddComponent<AchieveMgr>();
		AttendMgr attend = go.AddComponent<AttendMgr>();
		ShopMgr shop = go.AddComponent<ShopMgr>();
		DrinkMgr drink = go.AddComponent<DrinkMgr>();
		ACookMgr acook = go.AddComponent<ACookMgr>();
		go.AddComponent<AnalyticsMgr>();
		go.AddComponent<BonusCookMgr>();
		db.cmpAttendMgr = attend;

		ui.lblDiamond = Make<UILabel>("Diamond");
		ui.lblGold = Make<UILabel>("Gold");
		// Only slot 10 is filled; the other ten entries stay null.
		ui.arGoMenuBadge = new GameObject[11];
		ui.arGoMenuBadge[10] = Hidden("AchieveBadge");
		ui.goAttendPanel = Hidden("AttendPanel");
		ui.goXmasAttendPanel = Hidden("XmasAttendPanel");
		ui.goMessagePanel = Hidden("MessagePanel");
		ui.lblMessage = Make<UILabel>("Message");
		ui.goFairyAdsPanel = Hidden("FairyAdsPanel");
		ui.goFairyRPanel = Hidden("FairyRewardPanel");

		ads.goCoverAds = Hidden("CoverAds");
		ads.cmpCookMgr = go.AddComponent<CookMgr>();
		ads.cmpKitchenMgr = go.AddComponent<KitchenMgr>();
		ads.cmpManageMgr = go.AddComponent<ManageMgr>();
		ads.cmpCustomMgr = go.AddComponent<CustomMgr>();
		ads.cmpShopMgr = shop;
		ads.cmpDrinkMgr = drink;
		ads.cmpAchieveMgr = achieve;
		ads.cmpACookMgr = acook;
		ads.cmpUIGame = ui;
		ads.cmpConnectDBMgr = db;

		shop.cmpUIGame = ui;
		shop.cmpConnectDBMgr = db;
		drink.goRewardPanel = Hidden("DrinkRewardPanel");
		drink.cmpUIGame = ui;
		acook.goEventPanel = Hidden("ACookEventPanel");
		acook.cmpUIGame = ui;

		// 업적 목록: 줄 프리팹, 테이블, 스크롤 뷰 (한 줄 100, 보이는 높이 550)
		AchieveItem item = Make<AchieveItem>("AchieveItem");
		// UITable stacks rows by this sprite height, so each cloned row sits 100 units below the
		// one before it.
		item.gameObject.AddComponent<UISprite>().height = 100;
		item.lblName = Make<UILabel>("AchieveItem/Name", item);
		item.lblDesc = Make<UILabel>("AchieveItem/Desc", item);
		item.lblRew = Make<UILabel>("AchieveItem/Reward", item);
		item.lblProgress = Make<UILabel>("AchieveItem/Progress", item);
		item.lblBtn = Make<UILabel>("AchieveItem/BtnGet", item);
		// The button object is the label's own object, so hiding goBtnGet also hides the button
		// text.
		item.goBtnGet = item.lblBtn.gameObject;
		item.goDone = Make<UISprite>("AchieveItem/Done", item).gameObject;
		item.goRewEfc = Make<UISprite>("AchieveItem/RewardEffect", item).gameObject;
		// All three parts start hidden, and clones copy this active state.
		item.goBtnGet.SetActive(false);
		item.goDone.SetActive(false);
		item.goRewEfc.SetActive(false);
		// Taken out of the scene, so FindObjectsOfType and the per-frame Update never reach the
		// template itself; only the clones that Instantiate makes join the scene.
		EngineHost.Asset(item.gameObject);
		achieve.prfAchieveItem = item.gameObject;
		achieve.tblAchieve = Make<UITable>("AchieveTable");
		achieve.svAchieve = Make<UIScrollView>("AchieveScroll");
		// The 600 by 550 clip size is the visible view size that GetViewSize returns.
		achieve.svAchieve.gameObject.AddComponent<UIPanel>().clipSize = new Vector2(600, 550);
		achieve.asGetDia = Make<AudioSource>("GetDiaSound");
		achieve.cmpConnectDBMgr = db;
		achieve.cmpUIGame = ui;

		// 출석: 7일, 크리스마스 이벤트 3일
		attend.lblVIP = Make<UILabel>("AttendVIP");
		attend.arAttendItem = Items("AttendItem", 7);
		attend.arAttendCostume = Items("XmasItem", 3);
		// Attendance shares the achievement sound object instead of getting its own.
		attend.asGetDia = achieve.asGetDia;
		attend.getDiaEfc = Make<GetDiaEfc>("GetDiaEffect");
		// The effect stays hidden until PlayDiaEffect shows it.
		attend.getDiaEfc.gameObject.SetActive(false);
		attend.cmpConnectDBMgr = db;
		attend.cmpUIGame = ui;
		attend.lblPopupTitle = Make<UILabel>("AttendTitle");
		attend.lblPopupCon = Make<UILabel>("AttendCon");
		attend.lblXmasPopupTitle = Make<UILabel>("XmasTitle");
		attend.lblXmasPopupCon1 = Make<UILabel>("XmasCon1");
		attend.lblXmasPopupCon2 = Make<UILabel>("XmasCon2");
		attend.lblXmasPopupBtn = Make<UILabel>("XmasBtn");
	}

	/// <summary>
	/// Given a parent, the new object is added to the parent's Transform children, which UITable
	/// lays out and which Asset and Clone walk.
	/// </summary>
	static T Make<T>(string name, Component parent = null) where T : Component, new()
	{
		T c = new GameObject(name).AddComponent<T>();
		if (parent != null)
		{
			c.transform.SetParent(parent.transform);
		}
		return c;
	}

	static GameObject Hidden(string name)
	{
		GameObject go = new GameObject(name);
		// Build runs while EngineHost is loading, so this SetActive prints no hidden line.
		go.SetActive(false);
		return go;
	}

	static AttendItem[] Items(string name, int count)
	{
		AttendItem[] items = new AttendItem[count];
		for (int i = 0; i < count; i++)
		{
			// Numbering starts at 1: Items("AttendItem", 7) makes AttendItem1 to AttendItem7 with
			// iDay 1 to 7, and the parts are named AttendItem1/Day and so on. They are separate
			// objects, not children of the item.
			string day = name + (i + 1);
			items[i] = Make<AttendItem>(day);
			items[i].iDay = i + 1;
			items[i].lblDay = Make<UILabel>(day + "/Day");
			items[i].lblReward = Make<UILabel>(day + "/Reward");
			items[i].goGetDone = Hidden(day + "/Done");
			items[i].goCurday = Hidden(day + "/Today");
			items[i].goGetEfc = Hidden(day + "/Effect");
		}
		return items;
	}
}
