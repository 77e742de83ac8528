/*
 * Initialises the AppLovin SDK when the persistent singleton wakes, preloads a rewarded
 * interstitial on Start, and answers ad-availability questions from the SDK's own ready checks.
 */
using UnityEngine;

//	전면 광고, 동영상 광고
public class AppLovinManager : MonoBehaviour
{
	private static AppLovinManager _instance;
	public static AppLovinManager Instance
	{
		get {
			if ( _instance == null ) {
				_instance = FindObjectOfType( typeof( AppLovinManager ) ) as AppLovinManager;
				if ( _instance == null ) {
					_instance = new GameObject( "AppLovinManager" ).AddComponent< AppLovinManager >();
				}
			} 
			return _instance;
		}
	}

	protected AdsMgr cmpAdsMgr = null;

	void Awake()
	{
		DontDestroyOnLoad( gameObject );

		// The SDK is initialised in Awake so that it is ready before the preload in Start.
		AppLovin.InitializeSdk();
	}
	
	void Start()
	{
		AppLovin.LoadRewardedInterstitial(); 
	}

	public void InitCmp( AdsMgr adsmgr )
	{
		cmpAdsMgr = adsmgr;
	}

	public void ShowAds( string zoneId )
	{
	}

	public static bool GetAdsAvailable()
	{
		return AppLovin.IsIncentInterstitialReady(); 
	} 

	public void ShowInterstitial()
	{
	}

	public static bool GetInterstitialAvailable()
	{
		return AppLovin.HasPreloadedInterstitial();
	}
}
