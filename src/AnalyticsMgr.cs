/*
 * Sends gameplay events to Unity Analytics and Firebase Analytics through static helpers. Most
 * helpers send the same event name to both services. Unity Analytics gets a parameter dictionary,
 * and Firebase gets typed Parameter values or an event name with the ids built in. Some helpers,
 * such as EventNewDay, EventShowAds and the EventUseCash overloads, report only to Unity
 * Analytics. The component's Start logs Firebase's standard app-open event.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using Firebase.Analytics;

public class AnalyticsMgr : MonoBehaviour
{
	/// <summary>
	/// Zone and category names; ANL_SURPRISE has the same "drink" value as AdsMgr.ZN_SURPRISE.
	/// </summary>
	public const string ANL_SURPRISE = "drink";
	public const string ANL_COSTUME = "costume";
	public const string ANL_WORLD = "world";
	public const string ANL_KITCHEN = "kitchen";

	/// <summary>
	/// Runs each time this component starts, so an app-open is logged once per scene load of its
	/// object.
	/// </summary>
	private void Start()
	{
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAppOpen);
	}

	/// <summary>
	/// Sends one sample of each custom event with fixed values, so every event name and parameter
	/// exists in Unity Analytics. Nothing in the game calls it.
	/// </summary>
	protected void InitFirst()
	{
		Analytics.CustomEvent("EventNewDay", new Dictionary<string, object>
		{
			{ "cnt_newres", 0},
			{ "lv_cook", 1}
		});

		Analytics.CustomEvent("EventCookLv", new Dictionary<string, object>
		{
			{ "lv_cook", 1 },
			{ "cnt_newres", 0 }
		});

		Analytics.CustomEvent("EventNewRes", new Dictionary<string, object>
		{
			{ "cnt_newres", 0}
		});


		Analytics.CustomEvent("EventShowAds", new Dictionary<string, object>
		{
			{ "ads_zone", ANL_SURPRISE }
		});

		Analytics.CustomEvent("EventUseDia", new Dictionary<string, object>
		{
			{ "use_name", "shop_gold1"},
			{ "use_dia", 30 }
		});

		Analytics.CustomEvent("EventUseCash", new Dictionary<string, object>
		{
			{ "use_name", "dia1" }
		});
		Analytics.Transaction("dia1", 2.99m, "USD");

		Analytics.CustomEvent("EventUsePrs", new Dictionary<string, object>
		{
			{ "use_name", "prs_hat" },
			{ "lv_prs", 1 }
		});


		Analytics.CustomEvent("EventGetCustomP",
			new Dictionary<string, object>
		{
			{ "cnt_custom_p", 1 }
		});
		Analytics.CustomEvent("EventGetCustom-"+
			string.Format("{0}-{1}", 1, 1));
		Analytics.CustomEvent("EventGetKitchenCnt",
			new Dictionary<string, object>
		{
			{ "cnt_kitchen", 1 }
		});
		Analytics.CustomEvent("EventGetKitchen-" +
			string.Format("{0}-{1}", 1, 1));
		Analytics.CustomEvent("EventGetCard-" +
			string.Format("{0}-{1}", 1, 1));
		Analytics.CustomEvent("EventGetWorld-" +
			string.Format("{0}", 1));
		Analytics.CustomEvent("EventFirstClearContest-" +
			string.Format("{0}", 0));
		Analytics.CustomEvent("EventClearContest-" +
			string.Format("{0}", 0));
	}

	/// <summary>
	/// Sends the current new-restaurant count and cook level to Unity Analytics only.
	/// </summary>
	public static void EventNewDay()
	{
		Analytics.CustomEvent("EventNewDay", new Dictionary<string, object>
		{
			{ "cnt_newres", TCDataMgr.playData.NewResCount},
			{ "lv_cook", TCDataMgr.playData.CookLevel}
		});
	}

	public static void EventNewRes()
	{
		Analytics.CustomEvent("EventNewRes", new Dictionary<string, object>
		{
			{ "cnt_newres", TCDataMgr.playData.NewResCount}
		});
		// Firebase gets the count as a double-valued single parameter.
		FirebaseAnalytics.LogEvent("EventNewRes", "cnt_newres", (double)TCDataMgr.playData.NewResCount);
	}

	public static void EventCookLv()
	{
		// Reports only at the listed milestone levels: level 5 sends both events, while level 3 or
		// 6 sends nothing.
		switch (TCDataMgr.playData.CookLevel)
		{
			case 1:
			case 2:
			case 5:
			case 10:
			case 30:
			case 50:
			case 80:
			case 100:
			case 150:
			case 200:
			case 250:
			case 300:
			case 400:
			case 500:
			case 600:
			case 700:
			case 800:
			case 900:
			case 1000:
			case 1300:
			case 1500:
			case 1800:
			case 2000:
			case 2300:
			case 2500:
			case 2800:
			case 3000:
			case 3500:
			case 4000:
			case 5000:
				Analytics.CustomEvent("EventCookLv", new Dictionary<string, object>
				{
					{ "lv_cook", TCDataMgr.playData.CookLevel },
					{ "cnt_newres", TCDataMgr.playData.NewResCount }
				});
				FirebaseAnalytics.LogEvent("EventCookLv", "lv_cook", TCDataMgr.playData.CookLevel);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Called from AdsMgr.OnAdsFinished for every outcome, so it counts finished requests, not only
	/// completed views.
	/// </summary>
	public static void EventShowAds(string adszone)
	{
		Analytics.CustomEvent("EventShowAds", new Dictionary<string, object>
		{
			{ "ads_zone", adszone }
		});
	}

	public static void EventUseDia(string itemname, int iprice)
	{
		var evntdia = new Dictionary<string, object>
		{
			{ "use_name", itemname },
			{ "use_dia", iprice }
		};
		Analytics.CustomEvent("EventUseDia", evntdia);
		var uname = new Parameter("use_name", itemname);
		// The price is widened to long for Firebase's integer parameter.
		var uiprice = new Parameter("use_dia", (long)iprice);
		FirebaseAnalytics.LogEvent("EventUseDia", uname, uiprice);
	}

	/// <summary>
	/// Adds a Unity Analytics transaction with price, currency and optional receipt data next to
	/// the custom event; nothing goes to Firebase.
	/// </summary>
	public static void EventUseCash(string productId, decimal price, string currency,
	string receipt = null, string signature = null)
	{
		var evntcash = new Dictionary<string, object>
		{
			{ "use_name", productId }
		};
		Analytics.CustomEvent("EventUseCash", evntcash);
		Analytics.Transaction(productId, price, currency, receipt, signature);
	}

	/// <summary>
	/// Overload that records only the product name, with no transaction.
	/// </summary>
	public static void EventUseCash(string productId)
	{
		var evntcash = new Dictionary<string, object>
		{
			{ "use_name", productId }
		};
		Analytics.CustomEvent("EventUseCash", evntcash);
	}

    /// <summary>
    /// Has an empty body, so calls to it record nothing.
    /// </summary>
    public static void EventUseCashTest(string productId)
    {
    }

	public static void EventUsePrs(string itemname, int level)
	{
		var evntlv = new Dictionary<string, object>
		{
			{ "use_name", itemname },
			{ "lv_prs", level }
		};
		Analytics.CustomEvent("EventUsePrs", evntlv);
		var uname = new Parameter("use_name", itemname);
		var ilevel = new Parameter("lv_prs", (long)level);
		FirebaseAnalytics.LogEvent("EventUsePrs", uname, ilevel);
	}

	/// <summary>
	/// The count goes into a parameter, while type and number are built into the event name; for
	/// example, type 2 and number 5 give "EventGetCustom-2-5".
	/// </summary>
	public static void EventGetCustomP(int icount, int itype, int inum)
	{
		Analytics.CustomEvent("EventGetCustomP",
			// 보상 대상별로 Parameter 항목 명을 다르게 해주시길...
			new Dictionary<string, object>{
				{ "cnt_custom_p", icount }
			});

		Analytics.CustomEvent("EventGetCustom-" +
			string.Format("{0}-{1}", itype, inum));
		FirebaseAnalytics.LogEvent(string.Format("EventGetCustom-{0}-{1}", itype, inum));
	}

	/// <summary>
	/// Same name-based event as EventGetCustomP without the count event.
	/// </summary>
	public static void EventGetCustomSkin(int itype, int inum)
	{
		Analytics.CustomEvent("EventGetCustom-" +
			string.Format("{0}-{1}", itype, inum));
		FirebaseAnalytics.LogEvent(string.Format("EventGetCustom-{0}-{1}", itype, inum));
	}
	
	public static void EventGetCard(int itype, int inum)
	{
		Analytics.CustomEvent("EventGetCard-" +
			string.Format("{0}-{1}", itype, inum));
		FirebaseAnalytics.LogEvent(string.Format("EventGetCard-{0}-{1}", itype, inum));
	}

	/// <summary>
	/// Sends the kitchen count as a parameter and the type/number pair in the event name, such as
	/// "EventGetKitchen-1-3".
	/// </summary>
	public static void EventGetKitchen(int icount, int itype, int inum)
	{
		Analytics.CustomEvent("EventGetKitchenCnt",
			new Dictionary<string, object>
		{
			{ "cnt_kitchen", icount }
		});
		Analytics.CustomEvent("EventGetKitchen-" +
			string.Format("{0}-{1}", itype, inum));
		FirebaseAnalytics.LogEvent(string.Format("EventGetKitchen-{0}-{1}", itype, inum));
	}

	public static void EventGetWorld(int inum)
	{
		Analytics.CustomEvent("EventGetWorld-" +
			string.Format("{0}", inum));
		FirebaseAnalytics.LogEvent(string.Format("EventGetWorld-{0}", inum));
	}

	/// <summary>
	/// The round number is built into the event name, such as "EventFirstClearContest-4".
	/// </summary>
	public static void EventFirstClearContest(int iround)
	{
		Analytics.CustomEvent("EventFirstClearContest-" +
			string.Format("{0}", iround));
		FirebaseAnalytics.LogEvent(string.Format("EventFirstClearContest-{0}", iround));
	}

	public static void EventClearContest(int iround)
	{
		Analytics.CustomEvent("EventClearContest-" +
			string.Format("{0}", iround));
		FirebaseAnalytics.LogEvent(string.Format("EventClearContest-{0}", iround));
	}

	/// <summary>
	/// Uses Firebase's predefined tutorial begin and complete events.
	/// </summary>
	public static void EventTutoStart()
	{
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin);
	}

	public static void EventTutoFinish()
	{
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete);
	}
}
