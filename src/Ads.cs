/*
 * Manages the game's ads through one persistent component. Start reads a review-reward flag from
 * Parse config and, when isFree is set, initializes Unity Ads, Chartboost, AdMob and PlayHaven and
 * subscribes to their callbacks. showInterstitial is the main entry point: it requests an AdMob
 * interstitial and alternates between Unity Ads and PlayHaven. When a Unity Ads placement isn't
 * ready, a PlayHaven request fails or an AdMob interstitial fails, a Chartboost interstitial is
 * shown instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class Ads : MonoBehaviour
{
    // Various Integration keys, IDs and references
    private float _startTime;
    /// <summary>
    /// Static and never reset, so the alternation in showInterstitial carries across instances and
    /// scene loads.
    /// </summary>
    public static int counter = 0;
    static Ads	_instance;
    bool 	isFree = true;		// set this to false if creating a paid version

    // PlayHaven
    string		PHandroidAppToken 	= "YOUR_PLAYHAVEN_ANDROID_TOKEN";
    string		PHandroidAppSecret 	= "YOUR_PLAYHAVEN_ANDROID_SECRET";
    string		PHiosAppToken 		= "YOUR_PLAYHAVEN_IOS_TOKEN";
    string		PHiosAppSecret 		= "YOUR_PLAYHAVEN_IOS_SECRET";

    //AdMob
    string admobAndroidBanner = "YOUR_ADMOB_ANDROID_BANNER_ID";
    string admobAndroidInter = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

    // Unity
    string UnityAndroidAdID = "YOUR_UNITY_ADS_ANDROID_ID";
    string UnityiOSAdID 	= "YOUR_UNITY_ADS_IOS_ID";

    //Timeout for ad while testing
    float timeout = 15.0f;
    float _yieldTime = 1.0f;
    /// <summary>
    /// Defaults to true and stays true if the Parse fetch faults, so the review reward stays
    /// enabled unless the config sets it false.
    /// </summary>
    private static bool isEnableReviewReward = true;


    /// <summary>
    /// Reuses any Ads component already in the scene or creates a GameObject for one, then renames
    /// it and marks it DontDestroyOnLoad so it survives scene changes.
    /// </summary>
    public static Ads Instance
    {
	get
	    {
		if( !_instance ){
		    _instance = FindObjectOfType( typeof(Ads) ) as Ads;
		    if( !_instance ){
			GameObject go = new GameObject( "Admanager" );
			_instance = go.AddComponent<Ads>();
		    }
		    else{
			_instance.gameObject.name = "Admanager";
		    }
		    DontDestroyOnLoad( _instance.gameObject );
		}
		return _instance;
	    }
    }
    
    
    IEnumerator Start () {
	
	// The fetch is asynchronous, so until it completes is_EnableReviewReward returns the previous
	// value, true by default.
	ParseConfig.GetAsync().ContinueWith(t => {
		if (t.IsFaulted) {
		    isEnableReviewReward = true;
		} else {
		    ParseConfig config = t.Result;
		    isEnableReviewReward = config.Get<bool>("EnableRewardReview");
		    Debug.Log("Parse load" + isEnableReviewReward);
		}
	    });

	// only create when initializing for FREE versions
	if( isFree ){
	    // Unity Ads:  setup
	    if( Advertisement.isSupported ){
		Advertisement.allowPrecache = true;
		Advertisement.Initialize( UnityAndroidAdID, false );
	    }
	    
	    AndroidJavaObject notifier = new AndroidJavaObject("com.quadalor.notifications.Notifier");
	    notifier.CallStatic("sendNotification", "Vegeta Fly 3D", "Vegeta Fly 3D", "Love Vegeta Run. Let's Play Vegeta Fly 3D Run", 60 * 60 * 48);
	    
	    //Chartboost
	    Chartboost.cacheMoreApps(CBLocation.Default);
	    
	    //AdMob
	    AdMobAndroidManager.dismissingScreenEvent += dismissingScreenEvent;
	    AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
	    AdMobAndroidManager.leavingApplicationEvent += leavingApplicationEvent;
	    AdMobAndroidManager.presentingScreenEvent += presentingScreenEvent;
	    AdMobAndroidManager.receivedAdEvent += receivedAdEvent;
	    
	    AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
	    AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
	    AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
	    AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
	    AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;

	    AdMobAndroid.createBanner(admobAndroidBanner, AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
	    
	    //Playhaven
	    Playhaven.init(PHandroidAppToken, PHandroidAppSecret, null);
	    Playhaven.contentRequestFailedEvent += contentRequestFailedEvent;
	    
	    // Polls readiness every _yieldTime seconds. With _startTime left at 0 and timeout 15, the
	    // loop stops once Time.timeSinceLevelLoad passes 15 seconds, even if Unity Ads never
	    // becomes ready.
	    while (!Advertisement.isReady()) {
		if(Time.timeSinceLevelLoad - _startTime > timeout)
		    {
			Debug.LogWarning("Unity Ads failed to initialize in a timely manner. Ad will not be shown on load.");
			break;
		    }
		yield return new WaitForSeconds(_yieldTime);
	    }
	}
    }
   
    public bool is_EnableReviewReward()
    {
	return isEnableReviewReward;
    }

    public void showUnityRewardVideo()
    {
	// If the rewardedVideoZone placement isn't ready, nothing is shown and no other network is
	// tried.
	if (Advertisement.isReady("rewardedVideoZone")) {
	    Advertisement.Show("rewardedVideoZone");
	}
    }

    /// <summary>
    /// Every call requests an AdMob interstitial, which is displayed later in
    /// interstitialReceivedAdEvent. The counter rises before the parity check, so call 1 goes to
    /// Unity Ads, call 2 to PlayHaven and call 3 to Unity Ads again.
    /// </summary>
    public void showInterstitial(){
	if( isFree ){
	    counter ++;
	    showAdmob();
	    if(counter % 2 != 0)
		showUnity();
	    else
		showPlayhaven();	    
	}
    }

    public void showUnity(){
	// When no default Unity Ads placement is ready, Chartboost is shown instead.
	if( Advertisement.isReady( null ) ){
	    Advertisement.Show();
	}
	else{
	    showChartboost();
	}
    }

    public void showPlayhaven(){
	Playhaven.sendContentRequest("main_menu", true, true,null);
    }

    public void showChartboost(){
	Chartboost.showInterstitial(CBLocation.HomeScreen);
    }
    
    public void showAdmob(){
	AdMobAndroid.requestInterstital(admobAndroidInter);
    }
    
    /// <summary>
    /// A failed PlayHaven content request falls back to a Chartboost interstitial at the default
    /// location.
    /// </summary>
    private void contentRequestFailedEvent(string placement, string error)
    {
	Chartboost.showInterstitial( CBLocation.Default );
    }

    #region Unity MonoBehaviour functions
    
    void Update () {
    }

     #endregion
    
    

    #region AdMob Events
    
    void dismissingScreenEvent()
    {
	Debug.Log( "dismissingScreenEvent" );
    }
    void failedToReceiveAdEvent( string error )
    {
	Debug.Log( "failedToReceiveAdEvent: " + error );
    }
    void leavingApplicationEvent()
    {
	Debug.Log( "leavingApplicationEvent" );
    }
    void presentingScreenEvent()
    {
	Debug.Log( "presentingScreenEvent" );
    }
    void receivedAdEvent()
    {
	Debug.Log( "receivedAdEvent" );
    }
    
    void interstitialDismissingScreenEvent()
    {
	Debug.Log( "interstitialDismissingScreenEvent" );
    }
    void interstitialFailedToReceiveAdEvent( string error )
    {
	Debug.Log( "interstitialFailedToReceiveAdEvent: " + error );
	// An AdMob interstitial that fails to load is replaced by a Chartboost interstitial.
	Chartboost.showInterstitial( CBLocation.Default ); 
    }
    void interstitialLeavingApplicationEvent()
    {
	Debug.Log( "interstitialLeavingApplicationEvent" );
    }
    void interstitialPresentingScreenEvent()
    {
	Debug.Log( "interstitialPresentingScreenEvent" );
    }
    void interstitialReceivedAdEvent()
    {
	Debug.Log( "interstitialReceivedAdEvent" );
	// Displays the interstitial as soon as it loads, so a request from showAdmob needs no separate
	// show call.
	if( AdMobAndroid.isInterstitalReady() )
	    AdMobAndroid.displayInterstital();
    }
     #endregion
    



}
