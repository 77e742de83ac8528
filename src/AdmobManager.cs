/*
 * Wraps Google Mobile Ads rewarded-video and interstitial ads behind a lazily found-or-created
 * singleton that survives scene loads. Both ad objects and the reward flag are static, so they are
 * shared across instances. For a rewarded video, OnAdOpening clears the flag, OnAdRewarded sets
 * it, and OnAdClosed reports success or failure to the linked AdsMgr before requesting a new ad.
 * Availability checks return true only for a loaded ad and otherwise start a new load. InitCmp
 * must be called for results to reach AdsMgr.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;


//	전면 광고, 동영상 광고
public class AdmobManager : MonoBehaviour
{
	private static AdmobManager _instance = null;
	/// <summary>
	/// Uses an existing component in the scene if there is one; otherwise it creates a new
	/// GameObject to carry it.
	/// </summary>
	public static AdmobManager Instance
	{
		get {
			if ( _instance == null ) {
				_instance = FindObjectOfType( typeof( AdmobManager ) ) as AdmobManager;
				if ( _instance == null ) {
					_instance = new GameObject( "AdmobManager" ).AddComponent< AdmobManager >();
				}
			} 
			return _instance;
		}
	}

	protected AdsMgr cmpAdsMgr = null;

	protected static RewardBasedVideoAd rewardBasedVideo;
	protected static InterstitialAd interstitial;

	/// <summary>
	/// Keeps the rewarded-video handlers from being attached twice to the shared video instance
	/// when InitAds runs again to reload.
	/// </summary>
	protected static bool rewardBasedEventHandlersSet = false;
	protected static bool B_REWARD = false;

	public const string AdUnitID = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
	
	public const string AdInterstitialID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}
	
	void Start()
	{
		InitAds();
		InitInterstitial();
	}

	void OnDestroy()
	{
		rewardBasedVideo = null;
	}

	public void InitCmp( AdsMgr adsmgr )
	{
		cmpAdsMgr = adsmgr;
	}

	protected void InitAds()
	{
		// Every call still issues a fresh load request, so this method also serves as the reload
		// path.
		if ( rewardBasedVideo == null ) {
			rewardBasedVideo = RewardBasedVideoAd.Instance;
		}

		if ( !rewardBasedEventHandlersSet ) {
			rewardBasedVideo.OnAdLoaded += OnAdLoaded;
			rewardBasedVideo.OnAdFailedToLoad += OnAdFailedToLoad;
			rewardBasedVideo.OnAdOpening += OnAdOpening;
			rewardBasedVideo.OnAdRewarded += OnAdRewarded;
			rewardBasedVideo.OnAdClosed += OnAdClosed;
			rewardBasedVideo.OnAdLeavingApplication += AdLeavingApplication;
			rewardBasedEventHandlersSet = true;
		}

		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd( request, AdUnitID );
	}

	public void ShowAds()
	{
		if ( GetAdsAvailable() ) {
			rewardBasedVideo.Show();
		}
	}
	
	public void OnAdLoaded( object sender, EventArgs e )
	{
		Debug.Log( "Admob OnAdLoaded" );
	}

	public void OnAdFailedToLoad( object sender, AdFailedToLoadEventArgs e )
	{
		Debug.Log( "Admob OnAdFailedToLoad : " + e.Message );
	}
	
	void OnAdOpening( object sender, EventArgs e )
	{
		B_REWARD = false;
	}

	public void OnAdRewarded( object sender, Reward e )
	{
		B_REWARD = true;
	}

	public void OnAdClosed( object sender, EventArgs e )
	{
		if ( cmpAdsMgr != null ) {
			// The flag is cleared afterwards so that the next show starts from a failure result
			// unless it is rewarded again.
			if ( B_REWARD ) {
				cmpAdsMgr.InvokeAdsFinishSucc();
			} else {
				cmpAdsMgr.InvokeAdsFinishFail();
			}
			
			B_REWARD = false;
		}

		if ( rewardBasedVideo == null || !rewardBasedVideo.IsLoaded() ) {
			Instance.InitAds();
		}
	}

	public void AdLeavingApplication( object sender, EventArgs e )
	{

	}

	/// <summary>
	/// Callers that get false have already triggered a load, so a later check may succeed.
	/// </summary>
	public static bool GetAdsAvailable()
	{	
		if ( rewardBasedVideo == null ) {
			Debug.Log( "NULL" );
			Instance.InitAds();
			return false;
		}

		if ( rewardBasedVideo.IsLoaded() ) {
			return true;

		} else {
			Debug.Log( "NOT LOADED" );
			Instance.InitAds();
			return false;
		} 
	}

	protected void InitInterstitial()
	{
		// Handlers are attached only when the interstitial is first created; later calls just
		// request another ad.
		if ( interstitial == null ) {
			interstitial = new InterstitialAd( AdInterstitialID );

			// Called when an ad request has successfully loaded.
			interstitial.OnAdLoaded += OnInterstitialLoaded;
			// Called when an ad request failed to load.
			interstitial.OnAdFailedToLoad += OnInterstitialFailedToLoad;
			// Called when an ad is shown.
			interstitial.OnAdOpening += OnInterstitialOpened;
			// Called when the ad is closed.
			interstitial.OnAdClosed += OnInterstitialClosed;
			// Called when the ad click caused the user to leave the application.
			interstitial.OnAdLeavingApplication += InterstitialLeavingApplication;
		}

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd( request );
	}
	
	public void ShowInterstitial()
	{
		if ( GetInterstitialAvailable() ) {
			interstitial.Show();
		}
	}

	public void OnInterstitialLoaded( object sender, EventArgs args )
	{
		Debug.Log( "Admob OnInterstitialLoaded" );
	}

	public void OnInterstitialFailedToLoad( object sender, AdFailedToLoadEventArgs args )
	{
		Debug.Log( "Admob OnInterstitialFailedToLoad : " + args.Message );
	}

	void OnInterstitialOpened( object sender, EventArgs e )
	{
		
	}

	public void OnInterstitialClosed( object sender, EventArgs e )
	{
		if ( cmpAdsMgr != null ) {
			cmpAdsMgr.InvokeInterstitialFinish();
		}
		
		if ( interstitial == null || !interstitial.IsLoaded() ) {
			Instance.InitInterstitial();
		}
	}

	public void InterstitialLeavingApplication( object sender, EventArgs e )
	{

	}

	public static bool GetInterstitialAvailable()
	{
		if ( interstitial == null ) {
			Debug.Log( "NULL" );
			Instance.InitInterstitial();
			return false;
		}

		if ( interstitial.IsLoaded() ) {
			return true;
			
		} else {
			Debug.Log( "NOT LOADED" );
			Instance.InitInterstitial();
			return false;
		} 
	}
}
