/*
 * Checks the ad, analytics and social controllers on their own, each built fresh after Play.Open
 * clears state, mostly by what they print.
 */
using System;
using UnityEngine;
using Xunit;

public class PluginTests
{
	[Fact]
	public void TheBannerFollowsTheLastShowOrHideAndTheInterstitialReloadsAfterClosing()
	{
		Play.Open("Preloader");
		GoogleAdMobController ads = new GoogleAdMobController();
		ads.Initialize(false);
		Assert.Contains("banner destroyed", Play.Output(ads.BannerShow));
		// Right after Initialize the interstitial is not ready and prints nothing; the banner
		// shows by the next frame.
		Assert.Equal(string.Empty, Play.Output(() => ads.InterstitialShow()));
		Assert.Contains("banner shown", Play.Output(() => Program.Wait(Program.FrameTime)));
		ads.BannerHide();
		ads.BannerShow();
		// Hide, show, hide inside one frame: only the last call counts, so nothing is shown.
		ads.BannerHide();
		Assert.DoesNotContain("shown", Play.Output(() => Program.Wait(Program.FrameTime)));

		Assert.Contains("interstitial shown", Play.Output(ads.InterstitialShow));
		// A shown interstitial must reload for a frame before it can show again.
		Assert.Equal(string.Empty, Play.Output(ads.InterstitialShow));
		Program.Wait(Program.FrameTime);
		Assert.Contains("interstitial shown", Play.Output(ads.InterstitialShow));
	}

	[Fact]
	public void AnalyticsLogsNothingBeforeInitialize()
	{
		Play.Open("Preloader");
		GoogleAnalyticsController analytics = new GoogleAnalyticsController();
		Assert.Equal(string.Empty, Play.Output(analytics.LogResultScreen));
		analytics.Initialize(false);
		Assert.Contains("screen: Result", Play.Output(analytics.LogResultScreen));
	}

	[Fact]
	public void SocialDropsReportsWhenNotSignedInAndShowsNoScoresBeforeInitialize()
	{
		Play.Open("Preloader");
		GooglePlayGames.PlayGamesPlatform platform = GooglePlayGames.PlayGamesPlatform.Activate();
		SocialController social = new SocialController();
		// The platform is active but no one is signed in, so these reports are dropped.
		social.UnlockX10ComboAchivement();
		social.PostScoreToScoresLeaderbord(5);
		Assert.Empty(platform.achievements);
		Assert.Empty(platform.scores);
		Assert.Equal(string.Empty, Play.Output(social.ShowScoresLeaderboard));
		social.Initialize(false);
		Assert.Contains("leaderboard", Play.Output(social.ShowScoresLeaderboard));
	}

	[Fact]
	public void GooglePluginsInitTestInitializesAllThree()
	{
		Play.Open("Preloader");
		// This component alone initializes ads, analytics and sign-in within two frames.
		new GameObject().AddComponent<GooglePluginsInit_Test>();
		bool adsLoaded = false;
		GoogleAdMobController.Instance.OnInitializeComplete += () => adsLoaded = true;
		string output = Play.Output(() => Program.Wait(2 * Program.FrameTime));
		Assert.Contains("screen: Preloading", output);
		Assert.True(Social.localUser.authenticated);
		Assert.True(adsLoaded);
	}
}
