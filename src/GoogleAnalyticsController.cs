/*
 * A lazily created singleton wrapping a GoogleAnalyticsV3 component. Initialize runs once, creates
 * a new GameObject carrying the component and copies the public settings into it, so those fields
 * must be set before Initialize to take effect. Each Log method records one fixed screen name and
 * does nothing before Initialize.
 */
using GoogleMobileAds;
using UnityEngine;

public class GoogleAnalyticsController
{
	private static GoogleAnalyticsController _instance;
	
	private bool isInitialized;

	private GoogleAnalyticsV3 googleAnalyticsV3;
	
	public string androidTrackingCode = "YOUR_TRACKING_CODE";
	public string productName = "GoalieChallenge";
	public string bundleIdentifier = "ru.CyteRex.GoalieChallenge";
	public string bundleVersion = "1.0";

	public static GoogleAnalyticsController Instance
	{
		get
		{
			if (_instance == null)
				_instance = new GoogleAnalyticsController();
			
			return _instance;
		}
	}
	
	public void Initialize(bool isTesting)
	{
		if (isInitialized)
			return;
		isInitialized = true;
		
		googleAnalyticsV3 = new GameObject().AddComponent<GoogleAnalyticsV3>();

		googleAnalyticsV3.androidTrackingCode = androidTrackingCode;
		googleAnalyticsV3.productName = productName;
		googleAnalyticsV3.bundleIdentifier = bundleIdentifier;
		googleAnalyticsV3.bundleVersion = bundleVersion;
	}

	public void LogPreloadingScreen()
	{
		if (!isInitialized)
			return;

		googleAnalyticsV3.LogScreen("Preloading");
	}

	public void LogResultScreen()
	{
		if (!isInitialized)
			return;
		
		googleAnalyticsV3.LogScreen("Result");
	}

	public void LogInterstitialScreen()
	{
		if (!isInitialized)
			return;
		
		googleAnalyticsV3.LogScreen("Interstitial");
	}
}
