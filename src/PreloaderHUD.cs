/*
 * Boots the app: it keeps the screen awake, starts analytics, ads and Play Games sign-in, and
 * loads Main once both the ad and social initialisations report completion, in either order.
 */
using UnityEngine;
using System.Collections;

public class PreloaderHUD : MonoBehaviour {

	private bool isSocialLoaded = false;
	private bool isAdLoaded = false;
	
	// Use this for initialization
	IEnumerator Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.runInBackground = false;

		GoogleAnalyticsController.Instance.Initialize(false);
		GoogleAnalyticsController.Instance.LogPreloadingScreen();

		GoogleAdMobController.Instance.OnInitializeComplete += GoogleAdMobController_OnInitializeComplete;
		GoogleAdMobController.Instance.Initialize(false);

		SocialController.Instance.OnInitializeComplete += SocialController_OnInitializeComplete;
		SocialController.Instance.Initialize(false);

		yield return null;
	}

	private void SocialController_OnInitializeComplete () {
		// Unsubscribes so a later completion event cannot call LoadMain again.
		SocialController.Instance.OnInitializeComplete -= SocialController_OnInitializeComplete;
		isSocialLoaded = true;
		
		LoadMain();
	}
	
	private void GoogleAdMobController_OnInitializeComplete () {
		GoogleAdMobController.Instance.OnInitializeComplete -= GoogleAdMobController_OnInitializeComplete;
		isAdLoaded = true;
		
		LoadMain();
	}

	// Update is called once per frame
	void Update () {
		
	}

	private void LoadMain () {
		// The first completion stops here; the second one, whichever it is, loads Main.
		if (!isSocialLoaded || !isAdLoaded) {
			return;
		}

		Application.LoadLevel("Main");
	}
}
