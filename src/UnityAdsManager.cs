/*
 * Provides a persistent, lazily found-or-created singleton for Unity Ads that keeps an AdsMgr
 * reference passed in through InitCmp, alongside the game ID and placement names for rewarded and
 * interstitial video.
 */
using UnityEngine;

//	전면 광고, 동영상 광고
public class UnityAdsManager : MonoBehaviour
{
	private static UnityAdsManager _instance;
	public static UnityAdsManager Instance
	{
		get {
			if ( _instance == null ) {
				_instance = FindObjectOfType( typeof( UnityAdsManager ) ) as UnityAdsManager;
				if ( _instance == null ) {
					_instance = new GameObject( "UnityAdsManager" ).AddComponent< UnityAdsManager >();
				}
			} 
			return _instance;
		}
	}

	protected AdsMgr cmpAdsMgr = null;
	
	public const string UnityAds_ID = "YOUR_UNITY_ADS_GAME_ID";
	public const string PID_Reward = "rewardedVideo";
	public const string PID_Interstitial = "video";

	void Awake()
	{
		// The object survives scene loads, so the same instance and its AdsMgr link are kept.
		DontDestroyOnLoad( gameObject );
	}

	public void InitCmp( AdsMgr adsmgr )
	{
		cmpAdsMgr = adsmgr;
	}

	public void ShowAds()
	{	
	}

	public static bool GetAdsAvailable()
	{
		return false;
	}

	public void ShowInterstitial()
	{
	}

	public static bool GetInterstitialAvailable()
	{
		return false;
	}
}
