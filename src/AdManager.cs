/*
 * Shows ads across scenes: Start keeps this object alive through scene loads, shows a bottom
 * banner and preloads an interstitial. Callers count game events through CheckInterstitial, which
 * shows the preloaded interstitial on every third call and then loads a replacement. RequestServer
 * compares APP_VERSION with a number read from a JSON reply. When the app is not newer, it places
 * an icon ad and keeps its view id in a static field, so SetIconAdVisible can toggle it from any
 * scene. The AdMob event handlers only log.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

using System;
using System.Collections.Generic;
using UnityEngine.UI;

// 広告の表示を管理するスクリプト
public class AdManager : MonoBehaviour
{
	private BannerView bannerView;
	private InterstitialAd interstitial;
	
	public int APP_VERSION = 5;
	/// <summary>
	/// Counts CheckInterstitial calls since the last interstitial; it is between 0 and 2 whenever
	/// CheckInterstitial returns.
	/// </summary>
	private int adCount;
	/// <summary>
	/// Id returned by the icon ad plugin in RequestIconAd; static, so it is shared by all AdManager
	/// instances and is 0 until set.
	/// </summary>
	private static int adViewId;
	private bool isEnabledWall;
	
	void Start ()
	{

		// Keeps this GameObject through Application.LoadLevel, so later scenes can reach it with
		// FindObjectOfType.
		DontDestroyOnLoad (this);
		adCount = 0;
		isEnabledWall = false;
		
		RequestBanner ();
		// bannerView is created inside RequestBanner, so that call has to come first; Show is
		// called right after the load starts, not from the AdLoaded event.
		bannerView.Show ();
		RequestInterstitial ();

		isEnabledWall = true;

		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI ()
	{
	}
	
	public void CheckInterstitial ()
	{
		// Calls one and two only count; call three reaches 3, shows the ad, resets the count to 0
		// and loads a new interstitial for the next round.
		adCount ++;
		if (adCount >= 3) {
			ShowInterstitial ();
			adCount = 0;
			RequestInterstitial ();
		} 
	}
	
	
	/// /広告表示
	private void RequestBanner ()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		
		// Create a 320x50 banner at the bottom of the screen.
		bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		
		// Create an empty ad request.
		// Load the banner with the request.
		bannerView.LoadAd (createAdRequest ());
	}
	
	/// <summary>
	/// Requests the interstitial.
	/// </summary>
	private void RequestInterstitial ()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd (adUnitId);
		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		// Load the interstitial with the request.
		interstitial.LoadAd (createAdRequest ());
	}
	
	private AdRequest createAdRequest ()
	{
		return new AdRequest.Builder ().Build ();
	}

	/// <summary>
	/// Shows the interstitial.
	/// </summary>
	private void ShowInterstitial ()
	{
		// If loading has not finished, nothing is shown, but CheckInterstitial still resets the
		// count, so that turn is skipped.
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		} else {
			print ("Interstitial is not ready yet.");
		}
	}
	
	public void ShowWallAd ()
	{
		//App promotion wall table
		APUnityPluginSetting pluginSetting = new APUnityPluginSetting ();
		pluginSetting.setParam (APUnityPluginSetting.iOSAppkey, "YOUR_IOS_APP_KEY");
		pluginSetting.setParam (APUnityPluginSetting.onStatusArea, true);
		pluginSetting.setParam (APUnityPluginSetting.orientation, "UIInterfaceOrientationLandscapePortrait");
		pluginSetting.setParam (APUnityPluginSetting.isClose, true);
		pluginSetting.setParam (APUnityPluginSetting.AndroidAppKey, "YOUR_ANDROID_APP_KEY");

		//表示
		APUnityPlugin.ShowAppliPromotionWall (pluginSetting);
	}
	
	IEnumerator RequestServer ()
	{
		// Waits for the download, then reads the numeric field and truncates it to int.
		WWW www = new WWW ("http://apps.example/kuma/version.json");
		yield return www;
		
		JSONObject json = new JSONObject (www.text);
		int serverVersion = (int)(json.GetField ("tsubokuma_monogatari").n);
		// With APP_VERSION 5, a server value of 5 or more shows the icon ad and enables the wall;
		// 4 does not.
		if (APP_VERSION <= serverVersion) {
			RequestIconAd ();

			isEnabledWall = true;
		}
		
	}
	public bool getWallVisible(){

		return isEnabledWall;
	}

	//広告場所指定
	private void RequestIconAd ()
	{
		
		float dpi = Screen.dpi;
		float wScreen = Screen.width;
		float wInch = wScreen / dpi;
		// 画面の解像度
		// Screen.widthは独立ピクセル単位.
		int wDp = (int)(Screen.width / wInch) - 145;// drawableXXhdpiの仕様に基づいて調整.
		
		// Registration and start come before show, whose returned view id is kept for
		// SetIconAdVisible.
		IMobileSdkAdsUnityPlugin.registerInline ("YOUR_PUBLISHER_ID", "YOUR_MEDIA_ID", "YOUR_SPOT_ID");
		IMobileSdkAdsUnityPlugin.start ("YOUR_SPOT_ID");
		
		IMobileIconParams iconParams = new IMobileIconParams ();
		iconParams.iconNumber = 2;
		iconParams.iconTitleShadowEnable = false;
		
		adViewId = IMobileSdkAdsUnityPlugin.show (
			"YOUR_SPOT_ID",
			IMobileSdkAdsUnityPlugin.AdType.Icon,
			wDp,
			0,
			iconParams);
		
	}
	
	public void SetIconAdVisible (bool isVisible)
	{
		IMobileSdkAdsUnityPlugin.setVisibility (adViewId, isVisible);
	}
	
	//AdMOB
	public void HandleAdLoaded (object sender, EventArgs args)
	{
		// AdMob event handlers: each only prints its event, adding the failure message for failed
		// loads.
		print ("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		print ("HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened (object sender, EventArgs args)
	{
		print ("HandleAdOpened event received");
	}
	
	void HandleAdClosing (object sender, EventArgs args)
	{
		print ("HandleAdClosing event received");
	}
	
	public void HandleAdClosed (object sender, EventArgs args)
	{
		print ("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication (object sender, EventArgs args)
	{
		print ("HandleAdLeftApplication event received");
	}
	
	public void HandleInterstitialLoaded (object sender, EventArgs args)
	{
		print ("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		print ("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened (object sender, EventArgs args)
	{
		print ("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing (object sender, EventArgs args)
	{
		print ("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed (object sender, EventArgs args)
	{
		print ("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication (object sender, EventArgs args)
	{
		print ("HandleInterstitialLeftApplication event received");
	}
}
