using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void PreloaderOpensMainOnceAdsAndSignInHaveAnswered()
	{
		Play.Open("Preloader");
		string output = Play.Output(() => Program.Wait(Program.FrameTime));
		Assert.Contains("screen: Preloading", output);
		Assert.Contains("signed in", output);
		// The first frame prints the preloading screen and the sign-in but stays in level 0; Main,
		// level 1, opens on the next.
		Assert.Equal(0, Application.loadedLevel);

		Program.Wait(Program.FrameTime);
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>
	/// Rows give the stored streak, the last run's time in hours from today's midnight and the
	/// expected streak: 23:00 yesterday makes 1 and unlocks the daily achievement, 01:00 today
	/// leaves 0, 23:00 two days back ends a streak of 3.
	/// </summary>
	[Theory]
	[InlineData(0, -1, 1)]
	[InlineData(0, 1, 0)]
	[InlineData(3, -25, 0)]
	public void MainCountsADayStreakOnlyForARunYesterdayAndEndsItAfterAGap(int streak, int hoursFromToday, int days)
	{
		Play.Open("Main");
		GooglePlayGames.PlayGamesPlatform platform = Play.SignIn();
		PlayerData.SetDaysInARow(streak);
		PlayerData.SetLastRunGameTime(DateTime.Today.AddHours(hoursFromToday).ToString());
		Program.Wait(Program.FrameTime);

		Assert.Equal(days, PlayerData.GetDaysInARow());
		Assert.Equal(days == 1, platform.achievements.ContainsKey("EVERY_DAYS_PLAYER_ACHIEVEMENT_ID"));
	}

	[Fact]
	public void MainStartsTheGameThroughLoadingAndSwapsTheSoundButtons()
	{
		Play.Open("Main");
		Program.Wait(Program.FrameTime);
		Program.Click("SoundOff");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Play.Shown("SoundOn") && !Play.Shown("SoundOff"));
		Program.Click("SoundOn");
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(!Play.Shown("SoundOn") && Play.Shown("SoundOff"));

		Program.Click("Start");
		// 0.5 s covers the click sound, after which Loading, level 2, opens with Game stored as
		// the next scene.
		Program.Wait(0.5f);
		Assert.Equal("Game", PlayerData.GetCurrentScene());
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LoadingLoadsTheStoredSceneOnceActivationIsAllowedAndClearsItself()
	{
		Play.Open("Loading");
		PlayerData.SetCurrentScene("Game");
		GoogleAdMobController.Instance.Initialize(false);
		// For 3.9 s Loading shows the banner; within the next 0.3 s it hides it, then Game, level
		// 3, loads and the Loading objects are gone.
		string output = Play.Output(() => Program.Wait(3.9f));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("banner shown", output);

		output = Play.Output(() => Program.Wait(0.3f));
		Assert.Equal(3, Application.loadedLevel);
		Assert.EndsWith("banner hidden", output.Substring(0, output.IndexOf("[scene]")).Trim());
		Assert.Null(Play.Find<LoadingHUD>());
		Assert.False(Play.Shown("SoundOn"));
		Assert.NotNull(Play.Find<GameLogic>());
	}

	[Fact]
	public void MenuGestureClicksOnlyObjectsOnTheTabloidLayer()
	{
		Play.Open("Main");
		Play.SignIn();
		Program.Wait(Program.FrameTime);
		Camera tabloid = Play.Find<MenuGesture>().tabloidCamera;
		Vector3 board = tabloid.WorldToScreenPoint(new Vector3(100f, 0f, 0f));
		Assert.Contains("leaderboard", Play.Output(() => Program.Tap(board.x, board.y)));

		GameObject front = new GameObject("Front");
		// The new object sits in front of the board but off the tabloid layer; the tap now reaches
		// neither it nor the board.
		front.transform.position = new Vector3(100f, 0f, -5f);
		front.AddComponent<Collider>();
		bool clicked = false;
		front.AddComponent<UIButton>().onClick = () => clicked = true;
		Assert.Equal(string.Empty, Play.Output(() => Program.Tap(board.x, board.y)));
		Assert.False(clicked);
	}

	[Fact]
	public void ClickAfterSoundRunsTheActionAfterTheSoundAndDropsAClickMeanwhile()
	{
		Play.Open("Main");
		Program.Wait(Program.FrameTime);
		int clicks = 0;
		Play.Find<ClickAfterSoundButton>().onClick = () => clicks++;

		Program.Click("Start");
		Program.Wait(0.2f);
		// A second click 0.2 s in, while the sound plays, is dropped; the action runs once the
		// sound ends.
		Program.Click("Start");
		Assert.Equal(0, clicks);
		Program.Wait(0.5f);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void MovableHintsScrollsOneCharacterEachPeriod()
	{
		Play.Open("Main");
		Program.Wait(Program.FrameTime);
		UILabel hint = Play.Find<MovableHints>().GetComponent<UILabel>();
		string text = hint.text;
		Program.Wait(0.5f);
		Assert.Equal(text, hint.text);
		// The text stays for 0.5 s and has turned by one character by 1.1 s.
		Program.Wait(0.6f);
		Assert.Equal(text.Substring(1) + text[0], hint.text);
	}

	[Fact]
	public void UIViewportFitsItsCameraBetweenTheMarkers()
	{
		Play.Open("Main");
		Program.Wait(Program.FrameTime);
		Camera tabloid = Play.Find<UIViewport>().camera;
		// The markers at (-2, 3) and (2, -1), seen by a camera at the origin that sees 10 units high.
		Assert.Equal(0.38f, tabloid.rect.x, 3);
		Assert.Equal(0.4f, tabloid.rect.y, 3);
		Assert.Equal(0.24f, tabloid.rect.width, 3);
		Assert.Equal(0.4f, tabloid.rect.height, 3);
		Assert.Equal(0.8f, tabloid.orthographicSize, 3);
	}

	[Fact]
	public void SingletPartsKeepsOneCopyAcrossLoads()
	{
		Play.Open("Main");
		Program.Wait(Program.FrameTime);
		SingletParts music = Play.Find<SingletParts>();
		Application.LoadLevel("Main");
		Program.Wait(3 * Program.FrameTime);
		// Loading Main again leaves no second copy; the first one survives the load.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<SingletParts>());
		Assert.Same(music, Play.Find<SingletParts>());
	}
}
