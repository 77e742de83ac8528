/*
 * Runs rewarded and interstitial ads through the Admob and Unity Ads provider singletons, then
 * hands out or cancels the in-game reward when the provider reports back. ShowRewardAds saves the
 * reward context in static fields and shows a cover object. The provider later calls one of the
 * Invoke methods, and after a short delay OnAdsFinished reads that saved context to pick the
 * handler in the shop, drink, fairy, new-restaurant or auto-cook manager. A count of shown ads is
 * kept in PlayerPrefs. Once it reaches 30, a reward is granted even when no ad can be shown.
 */
using UnityEngine;
public class AdsMgr : MonoBehaviour
{
	#region ADS index
	/// <summary>
	/// Provider ids used by the switches in ShowRewardAds, ShowInterstitial and the availability
	/// checks; any other value counts as unavailable.
	/// </summary>
	public const int AD_Admob = 0;
	public const int AD_UnityAds = 1;

	/// <summary>
	/// Reward type ids that OnAdsFinished switches on; values 1 and 2 have no constant here.
	/// </summary>
	public const int ADS_TYPE_FAIRY = 0;
	public const int ADS_TYPE_SHOP = 3;
	public const int ADS_TYPE_SURPRISE = 4;
	public const int ADS_TYPE_RES = 5;
	public const int ADS_TYPE_AUTOCOOK = 6;

	/// <summary>
	/// Static flag that is true while an ad flow is in progress; the show paths and OnAdsFinished
	/// set it, and the end of OnAdsFinished clears it.
	/// </summary>
	public static bool B_ADS_PLAY = false;
	#endregion
	#region Analytics Zone Name
	public const string ZN_FAIRY = "fairy";
	public const string ZN_SURPRISE = "drink";
	public const string ZN_AUTOCOOK = "autocook";
	public const string ZN_SHOP_GOLD = "shop_gold";
	public const string ZN_SHOP_DIA = "shop_dia";
	public const string ZN_SHOP_BOOST = "shop_boost";
	public const string ZN_SHOP_ETC = "shop_etc";
	public const string ZN_RES = "newres";
	#endregion
	/// <summary>
	/// Set by ShowRewardAds and read back in OnAdsFinished, so the analytics zone always belongs to
	/// the most recent request.
	/// </summary>
	protected static string strZoneName = string.Empty;

	#region Game CallBack
	/// <summary>
	/// These statics carry the reward context across the asynchronous ad callback; a second
	/// ShowRewardAds before the first finishes overwrites them.
	/// </summary>
	protected static int iRewardType;
	protected static int iRewardIndex1;
	protected static int iRewardIndex2;

	/// <summary>
	/// Optional overlay that is active while an ad is on screen; every path checks it for null.
	/// </summary>
	public GameObject goCoverAds;
	/// <summary>
	/// Lifetime count of shown ads, persisted under "showadscnt" so it survives restarts.
	/// </summary>
	protected int iAdsShowCnt;

	[Header("Manager Component")]
	public CookMgr cmpCookMgr;
	public KitchenMgr cmpKitchenMgr;
	public ManageMgr cmpManageMgr;
	public ShopMgr cmpShopMgr;
	public DrinkMgr cmpDrinkMgr;
	public CustomMgr cmpCustomMgr;
	public AchieveMgr cmpAchieveMgr;
	public ACookMgr cmpACookMgr;
	public UIGame cmpUIGame;
	public ConnectDBMgr cmpConnectDBMgr;
	#endregion

	#region initialize
	void Start()
	{
		// Load the persisted count before any ad can be requested.
		iAdsShowCnt = PlayerPrefs.GetInt("showadscnt", 0);
		// 애드몹 초기화
		InitAdmob();
		// UnityAds 초기화
		InitUnityAds();
		InitAppLovin();
		InitVungle();
		// The cover starts hidden; ShowRewardAds and ShowInterstitial turn it on.
		if (goCoverAds != null)
		{
			goCoverAds.SetActive(false);
		}
	}
	#endregion

	#region Ads Common function
	/// <summary>
	/// Returns true once at least 30 ads have been counted; for example, 29 gives false and 30
	/// gives true.
	/// </summary>
	protected bool CheckAdsCnt()
	{
		if (iAdsShowCnt < 30)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Increments and saves at once, so the count is kept even if the app closes during the ad.
	/// </summary>
	protected void AddAdsCnt()
	{
		iAdsShowCnt++;
		PlayerPrefs.SetInt("showadscnt", iAdsShowCnt);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Clears both the saved and the in-memory counter so CheckAdsCnt returns false again.
	/// </summary>
	public void ResetAdsCnt()
	{
		PlayerPrefs.SetInt("showadscnt", 0);
		PlayerPrefs.Save();
		iAdsShowCnt = 0;
	}
	#endregion

	#region Reward Ads
	/// <summary>
	/// Shortcut that requests a shop gold reward from Admob with zone id "rewardedVideo".
	/// </summary>
	public void TestUAGold()
	{
		ShowRewardAds(AD_Admob, ADS_TYPE_SHOP, ZN_SHOP_GOLD, ShopMgr.TAB_GOLD, 0, "rewardedVideo");
	}

	public void TestUADia()
	{
		ShowRewardAds(AD_Admob, ADS_TYPE_SHOP, ZN_SHOP_DIA, ShopMgr.TAB_DIA, 0, "rewardedVideo");
	}

	public void TestMediation()
	{
		ShowRewardAds(AD_Admob, ADS_TYPE_SHOP, ZN_SHOP_DIA, ShopMgr.TAB_DIA, 0, string.Empty);
	}

	/// <summary>
	/// 광고 보여주기
	/// </summary>
	/// <param name="adstype">광고의 종류</param>
	/// <param name="itype">광고 시청후 이벤트 처리</param>
	public void ShowRewardAds(int adstype, int itype, string zonename, int irewindex1 = 0, int irewindex2 = 0, string zoneid = "")
	{
		B_ADS_PLAY = true;
		// 애널리틱스 광고 이름
		strZoneName = zonename;

		#region Setting 광고 작송에 필요한 필요 사항들 변수 대입
		iRewardType = itype;
		iRewardIndex1 = irewindex1;
		iRewardIndex2 = irewindex2;
		#endregion

		// No ad available: with 30 or more counted ads the reward is still granted as Success,
		// otherwise the request fails and the fail handler runs.
		if (!GetAdsAvailable(adstype))
		{
			if (CheckAdsCnt())
			{
				OnAdsFinished(eAdsFinish.Success);
			}
			else
			{
				OnAdsFinished(eAdsFinish.Fail);
			}
			return;
		}

		// 광고 횟수 기록
		AddAdsCnt();

		cmpConnectDBMgr.UpdateDataAndTime();

		if (goCoverAds != null)
		{
			goCoverAds.SetActive(true);
		}

		switch (adstype)
		{
			case AD_Admob:
				B_ADS_PLAY = true;
				AdmobManager.Instance.ShowAds();
				break;
			case AD_UnityAds:
				B_ADS_PLAY = true;
				UnityAdsManager.Instance.ShowAds();
				break;
			// An unknown provider id hides the cover and clears the flag without calling
			// OnAdsFinished, so the reward handler never runs.
			default:
				if (goCoverAds != null)
				{
					goCoverAds.SetActive(false);
				}
				B_ADS_PLAY = false;
				break;
		}
	}

	/// <summary>
	/// Invoke finds the target by its string name, so renaming OnAdsFinishedSucc breaks this
	/// without a compile error; the 0.3 second delay applies to all three outcomes.
	/// </summary>
	public void InvokeAdsFinishSucc()
	{
		Invoke("OnAdsFinishedSucc", 0.3f);
	}

	public void InvokeAdsFinishSkip()
	{
		Invoke("OnAdsFinishedSkip", 0.3f);
	}

	public void InvokeAdsFinishFail()
	{
		Invoke("OnAdsFinishedFail", 0.3f);
	}

	protected void OnAdsFinishedSucc()
	{
		OnAdsFinished(eAdsFinish.Success);
	}

	protected void OnAdsFinishedSkip()
	{
		OnAdsFinished(eAdsFinish.Skip);
	}

	protected void OnAdsFinishedFail()
	{
		OnAdsFinished(eAdsFinish.Fail);
	}

	/// <summary>
	/// 광고 시청후 보상처리
	/// </summary>
	/// <param name="eads">광고 상태</param>
	public void OnAdsFinished(eAdsFinish eads)
	{
		B_ADS_PLAY = true;
		AnalyticsMgr.EventShowAds(strZoneName);
		switch (eads)
		{
			case eAdsFinish.Success:
				// Only Success updates the ad statistics: the play count, the card check, the ads
				// achievement and the score with id 3.
				TCDataMgr.playData.AdsCount += 1;
				Singleton<TCDataMgr>.Instance.CheckCard(TCDataMgr.CARD_COND_ADS);
				
				cmpAchieveMgr.ReInitItem(AchieveMgr.TYPE_Ads);
				LBACGCMgr.Instance.SaveACScore(3
					, (int)TCDataMgr.playData.AdsCount, 1);

				switch (iRewardType)
				{
					case ADS_TYPE_FAIRY:
						cmpUIGame.OpenPanelFairyR(true);
						break;
					case ADS_TYPE_SHOP:
						cmpShopMgr.ShopAdsComplete(iRewardIndex1, iRewardIndex2);
						break;
					// The surprise drink handler gets 1 on success and 0 on skip or fail.
					case ADS_TYPE_SURPRISE:
						if (cmpDrinkMgr != null)
						{
							cmpDrinkMgr.EventRewardReopen(iRewardIndex1, 1);
						}
						break;
					case ADS_TYPE_RES:
						cmpUIGame.NewResAdsSuccess();
						break;
					case ADS_TYPE_AUTOCOOK:
						if (cmpACookMgr != null)
						{
							cmpACookMgr.GetEventRew();
						}
						break;
					default:
						break;
				}
				break;
			// Skip and Fail call the same handlers; ADS_TYPE_RES has no cancel handler, so nothing
			// runs for it here.
			case eAdsFinish.Skip:
				switch (iRewardType)
				{
					case ADS_TYPE_FAIRY:
						cmpUIGame.BtnFairyNoPressed();
						break;
					case ADS_TYPE_SHOP:
						cmpShopMgr.ShopBuyFail(iRewardIndex1, iRewardIndex2);
						break;
					case ADS_TYPE_SURPRISE:
						if (cmpDrinkMgr != null)
						{
							cmpDrinkMgr.EventRewardReopen(iRewardIndex1, 0);
						}
						break;
					case ADS_TYPE_AUTOCOOK:
						if (cmpACookMgr != null)
						{
							cmpACookMgr.NoEventRew();
						}
						break;
					default:
						break;
				}
				break;
			case eAdsFinish.Fail:
				switch (iRewardType)
				{
					case ADS_TYPE_FAIRY:
						cmpUIGame.BtnFairyNoPressed();
						break;
					case ADS_TYPE_SHOP:
						cmpShopMgr.ShopBuyFail(iRewardIndex1, iRewardIndex2);
						break;
					case ADS_TYPE_SURPRISE:
						if (cmpDrinkMgr != null)
						{
							cmpDrinkMgr.EventRewardReopen(iRewardIndex1, 0);
						}
						break;
					case ADS_TYPE_AUTOCOOK:
						if (cmpACookMgr != null)
						{
							cmpACookMgr.NoEventRew();
						}
						break;
					default:
						break;
				}
				// Only the Fail case also shows the localized failure message.
				cmpUIGame.OpenPanelMessage(LocalizationText.GetText("msg_adsfail"));
				break;
			default:
				break;
		}
		B_ADS_PLAY = false;
		if (goCoverAds != null)
		{
			goCoverAds.SetActive(false);
		}
	}

	public static bool GetAdsAvailable(int adstype)
	{
		// With no network reachability, every provider counts as unavailable before any provider
		// is asked.
		if (Application.internetReachability.Equals(NetworkReachability.NotReachable))
		{
			return false;
		}
		switch (adstype)
		{
			case AD_Admob:
				return AdmobManager.GetAdsAvailable();
			case AD_UnityAds:
				return UnityAdsManager.GetAdsAvailable();
			default:
				return false;
		}
	}

	#endregion

	#region Interstitial Ads
	/// <summary>
	/// Declaration order gives Fail 0, Skip 1 and Success 2.
	/// </summary>
	public enum eAdsFinish
	{
		Fail,
		Skip,
		Success,
	}

	/// <summary>
	/// Works like ShowRewardAds but has no reward context and no counter; when nothing can be shown
	/// it returns before the cover is turned on.
	/// </summary>
	public void ShowInterstitial(int adstype)
	{
		B_ADS_PLAY = true;

		if (!GetInterstitialAvailable(adstype))
		{
			return;
		}
		
		cmpConnectDBMgr.UpdateDataAndTime();

		if (goCoverAds != null)
		{
			goCoverAds.SetActive(true);
		}
		
		switch (adstype)
		{
			case AD_Admob:
				Debug.Log("Admob Interstitial");
				B_ADS_PLAY = true;
				AdmobManager.Instance.ShowInterstitial();
				break;
			case AD_UnityAds:
				Debug.Log("UnityAds Interstitial");
				B_ADS_PLAY = true;
				UnityAdsManager.Instance.ShowInterstitial();
				break;
			default:
				Debug.Log("Default Interstitial");
				if (goCoverAds != null)
				{
					goCoverAds.SetActive(false);
				}
				B_ADS_PLAY = false;
				break;
		}
	}

	/// <summary>
	/// Delays OnInterstitialFinished by 0.3 seconds through a name-based Invoke.
	/// </summary>
	public void InvokeInterstitialFinish()
	{
		Debug.Log("InvokeInterstitialFinish");
		Invoke("OnInterstitialFinished", 0.3f);
	}

	/// <summary>
	/// Clears the play flag and hides the cover; interstitials carry no reward.
	/// </summary>
	public void OnInterstitialFinished()
	{
		Debug.Log("OnInterstitialFinished " + goCoverAds);
		B_ADS_PLAY = false;
		if (goCoverAds != null)
		{
			goCoverAds.SetActive(false);
		}
	}

	public static bool GetInterstitialAvailable(int adstype)
	{
		if (Application.internetReachability.Equals(NetworkReachability.NotReachable))
		{
			return false;
		}
		switch (adstype)
		{
			case AD_Admob:
				return AdmobManager.GetInterstitialAvailable();
			case AD_UnityAds:
				return UnityAdsManager.GetInterstitialAvailable();
			default:
				return false;
		}
	}
	#endregion

	#region Admob
	/// <summary>
	/// Hands this component to the provider singleton, which is later expected to call the Invoke
	/// methods.
	/// </summary>
	protected void InitAdmob()
	{
		AdmobManager.Instance.InitCmp(this);
	}
	#endregion

	#region UnityAds
	protected void InitUnityAds()
	{
		UnityAdsManager.Instance.InitCmp(this);
	}
	#endregion

	#region AppLovin
	protected void InitAppLovin()
	{
		AppLovinManager.Instance.InitCmp(this);
	}
	#endregion

	#region Vungle
	protected void InitVungle()
	{
		IVVungleManager.Instance.InitCmp(this);
	}
	#endregion
}
