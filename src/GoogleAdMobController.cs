/*
 * A lazily created singleton that loads a bottom banner and an interstitial with one shared
 * AdRequest. Initialize runs once, builds the request, then starts both loads.
 * OnInitializeComplete is raised once each ad has reported either success or failure. Banner
 * visibility is kept as a wish in isShowBanner and applied when a load finishes. Both ad kinds
 * reload after being closed, reusing the stored request.
 */
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;

public class GoogleAdMobController
{
	private static GoogleAdMobController _instance;
	
	private BannerView banner;
	private InterstitialAd interstitial;

	/// <summary>
	/// Set on the first load result, success or failure, and never cleared, so
	/// CheckInitializeComplete also raises the event on every later banner or interstitial result.
	/// </summary>
	private bool isBannerLoadComplete;
	private bool isIntersitialLoadComplete;
	/// <summary>
	/// Tracks whether the current banner last loaded successfully; while it is false, BannerShow
	/// reloads instead of showing.
	/// </summary>
	private bool isBannerLoad;

	private bool isInitialized;

	private bool isShowBanner;

	private AdRequest request;

	private string bannerAdID = "YOUR_BANNER_AD_UNIT_ID";
	private string interstitialAdID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	public event Action OnInitializeComplete;

	public static GoogleAdMobController Instance
	{
		get
		{
			if (_instance == null)
				_instance = new GoogleAdMobController();

			return _instance;
		}
	}

	public void Initialize(bool isTesting)
	{
		if (isInitialized)
			return;
		isInitialized = true;
		
		if (!isTesting)
		{
			request = new AdRequest.Builder()
					.AddKeyword("Games")
					.AddKeyword("Sport")
					.AddKeyword("Football")
					.AddKeyword("Soccer")
					.Build();
		}
		else
		{
			// Test mode reads the device's Android ID through JNI to register it as a test device
			// alongside the simulator.
			string android_id = string.Empty;
			AndroidJavaClass clsUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject objActivity = clsUnity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject objResolver = objActivity.Call<AndroidJavaObject>("getContentResolver");
			AndroidJavaClass clsSecure = new AndroidJavaClass("android.provider.Settings$Secure");
			android_id = clsSecure.CallStatic<string>("getString", objResolver, "android_id");

			request = new AdRequest.Builder()
					.AddTestDevice(AdRequest.TestDeviceSimulator)	
					.AddTestDevice(android_id)
					.Build();
		}

		InterstitialLoad(request);
		BannerLoad(request);
	}

	private void BannerLoad(AdRequest request)
	{
		// Detaches handlers from the replaced banner so its events no longer reach this
		// controller, and destroys its native view so it can't stay on screen.
		if(banner != null)
		{
			banner.AdLoaded -= BannerHandleAdLoaded;
			banner.AdFailedToLoad -= BannerHandleAdFailedToLoad;
			banner.AdOpened -= BannerHandleAdOpened;
			banner.AdClosing -= BannerHandleAdClosing;
			banner.AdClosed -= BannerHandleAdClosed;
			banner.AdLeftApplication -= BannerHandleAdLeftApplication;
			banner.Destroy();
		}
		
		banner = new BannerView(bannerAdID, AdSize.Banner, AdPosition.Bottom);
		
		banner.AdLoaded += BannerHandleAdLoaded;
		banner.AdFailedToLoad += BannerHandleAdFailedToLoad;
		banner.AdOpened += BannerHandleAdOpened;
		banner.AdClosing += BannerHandleAdClosing;
		banner.AdClosed += BannerHandleAdClosed;
		banner.AdLeftApplication += BannerHandleAdLeftApplication;
		
		banner.LoadAd(request);	
	}

	public void BannerShow()
	{
		if (banner == null)
			return;

		// Recorded before the load check, so a pending load shows the banner on arrival through
		// BannerHandleAdLoaded.
		isShowBanner = true;
		
		if (isBannerLoad)
		{
			banner.Show();
		}
		else
		{
			// A banner that failed is recreated and reloaded; the show then happens from the
			// loaded handler.
			BannerLoad(request);
		}
	}
	
	public void BannerHide()
	{
		if (banner == null)
			return;

		isShowBanner = false;
		
		banner.Hide();
	}
	
	public void BannerDestroy()
	{
		if (banner == null)
			return;
		
		banner.Destroy();
		// After this, BannerShow and BannerHide do nothing until a new banner is created, and only
		// BannerLoad creates one.
		banner = null;
	}
	
	private void BannerHandleAdLeftApplication(object sender, EventArgs e)
	{

	}
	
	private void BannerHandleAdClosed(object sender, EventArgs e)
	{
		BannerLoad(request);
	}
	
	private void BannerHandleAdClosing(object sender, EventArgs e)
	{

	}
	
	private void BannerHandleAdOpened(object sender, EventArgs e)
	{

	}
	
	private void BannerHandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		isBannerLoadComplete = true;
		
		CheckInitializeComplete();
		
		isBannerLoad = false;
	}
	
	private void BannerHandleAdLoaded(object sender, EventArgs e)
	{
		isBannerLoadComplete = true;

		// isBannerLoad is set after the completion check; then BannerShow or BannerHide applies
		// the wanted visibility. BannerShow reaches banner.Show because the flag is now true.
		CheckInitializeComplete();

		isBannerLoad = true;
		
		if(isShowBanner)
			BannerShow();
		else
			BannerHide();
	}

    private void InterstitialLoad (AdRequest request)
	{
		if(interstitial != null)
		{
			interstitial.AdLoaded -= InterstitialHandleAdLoaded;
			interstitial.AdFailedToLoad -= InterstitialHandleAdFailedToLoad;
			interstitial.AdOpened -= InterstitialHandleAdOpened;
			interstitial.AdClosing -= InterstitialHandleAdClosing;
			interstitial.AdClosed -= InterstitialHandleAdClosed;
			interstitial.AdLeftApplication -= InterstitialHandleAdLeftApplication;
			interstitial.Destroy();
		}

        interstitial = new InterstitialAd(interstitialAdID);

        interstitial.AdLoaded += InterstitialHandleAdLoaded;
        interstitial.AdFailedToLoad += InterstitialHandleAdFailedToLoad;
        interstitial.AdOpened += InterstitialHandleAdOpened;
        interstitial.AdClosing += InterstitialHandleAdClosing;
        interstitial.AdClosed += InterstitialHandleAdClosed;
        interstitial.AdLeftApplication += InterstitialHandleAdLeftApplication;

		interstitial.LoadAd(request);
	}
	
	public void InterstitialShow()
	{
		if (interstitial == null)
			return;

		// If no interstitial is ready, a fresh one is loaded and nothing is shown on this call.
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			InterstitialLoad(request);
		}
	}
	
	public void InterstitialDestroy()
	{
		if (interstitial == null)
			return;
		
		interstitial.Destroy();
		// Like BannerDestroy, this leaves InterstitialShow doing nothing until another
		// interstitial is created.
		interstitial = null;
	}

	private void InterstitialHandleAdLeftApplication(object sender, EventArgs e)
	{

	}
	
	private void InterstitialHandleAdClosed(object sender, EventArgs e)
	{
		InterstitialLoad(request);
	}
	
	private void InterstitialHandleAdClosing(object sender, EventArgs e)
	{

	}
	
	private void InterstitialHandleAdOpened(object sender, EventArgs e)
	{

	}
	
	private void InterstitialHandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		isIntersitialLoadComplete = true;

		CheckInitializeComplete();
	}
	
	private void InterstitialHandleAdLoaded(object sender, EventArgs e)
	{
		isIntersitialLoadComplete = true;

		CheckInitializeComplete();
	}

	private void CheckInitializeComplete()
	{
		if (!isBannerLoadComplete || !isIntersitialLoadComplete)
			return;

		if (OnInitializeComplete != null) OnInitializeComplete();
	}
}
