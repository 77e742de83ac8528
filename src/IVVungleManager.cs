using System;
using System.Collections.Generic;
using UnityEngine;


//	전면 광고, 동영상 광고
public class IVVungleManager : MonoBehaviour
{
	private static IVVungleManager _instance;
	public static IVVungleManager Instance
	{
		get {
			if ( _instance == null ) {
				_instance = FindObjectOfType( typeof( IVVungleManager ) ) as IVVungleManager;
				if ( _instance == null ) {
					_instance = new GameObject( "IVVungleManager" ).AddComponent< IVVungleManager >();
				}
			} 
			return _instance;
		}
	}

	protected AdsMgr cmpAdsMgr = null;
	
	protected const string appID = "YOUR_VUNGLE_APP_ID";
	protected const string rewardedID = "YOUR_VUNGLE_REWARDED_PLACEMENT_ID";
	protected const string interstitialID = "YOUR_VUNGLE_INTERSTITIAL_PLACEMENT_ID";

	void Awake()
	{
		DontDestroyOnLoad( gameObject );
		
		// Initialization
		Dictionary< string, bool > adUnitDictionary = new Dictionary<string, bool>() {
			{ rewardedID,		false },
			{ interstitialID, 	false }
		};
		string[] adIDs = new string[ adUnitDictionary.Keys.Count ];
		adUnitDictionary.Keys.CopyTo( adIDs, 0 );
		
		#if !UNITY_EDITOR
		Vungle.onInitializeEvent += Vungle_onInitializeEvent;
		Vungle.init( appID, adIDs );
		#endif
	}
	
	void Vungle_onInitializeEvent()
	{
		Vungle.loadAd( rewardedID );
		Vungle.loadAd( interstitialID );
	}

	void OnApplicationPause( bool pauseStatus )
	{
		#if !UNITY_EDITOR
		if (pauseStatus) {
			Vungle.onPause();
		} else {
			Vungle.onResume();
		}
		#endif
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
		#if !UNITY_EDITOR
		return Vungle.isAdvertAvailable( rewardedID );
		#else
		return false;
		#endif
	}

	public void ShowInterstitial()
	{
	}

	public static bool GetInterstitialAvailable()
	{
		#if !UNITY_EDITOR
		return Vungle.isAdvertAvailable( interstitialID );
		#else
		return false;
		#endif
	}
}
