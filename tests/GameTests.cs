using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	private GameLogic logic;
	private GameHUD hud;
	private GooglePlayGames.PlayGamesPlatform platform;

	// Opens the game and waits out the camera's move, after which the round starts.
	private void OpenGame()
	{
		Play.Open("Game");
		platform = Play.SignIn();
		Program.Wait(1.2f);
		logic = Play.Find<GameLogic>();
		hud = Play.Find<GameHUD>();
	}

	private void HoldAt(Vector3 world)
	{
		// Going through the gloves' camera makes the held screen point land on the given world
		// point.
		Vector3 screen = logic.gloves.userCamera.WorldToScreenPoint(world);
		Program.Hold(screen.x, screen.y);
	}

	[Fact]
	public void ARoundScoresACatchABeatAndAMiss()
	{
		OpenGame();
		Ball ball = logic.ball;
		// With both bounds 0 the sideways spread, min(maxPosition, minPosition + positionInc ×
		// round) × 3 as the spread test computes it, is 0, so every shot flies to the same spot.
		ball.minPosition = ball.maxPosition = 0f;
		Vector3 start = ball.transform.position;
		// 1.2 s of opening plus 1.8 s here and the ball still rests; 0.6 s later it has moved
		// toward lower z.
		Program.Wait(1.8f);
		Assert.Equal(start, ball.transform.position);
		Program.Wait(0.6f);
		Assert.True(ball.transform.position.z < start.z);

		HoldAt(ball.goalArea.transform.position);
		Program.Wait(2f);
		Assert.Equal(logic.bountyCatch, logic.currentScore);
		// 0.8 units to the side the gloves beat the ball instead; as the second hit in a row it
		// scores bountyBeat × 2 and the combo reads 2.
		HoldAt(ball.goalArea.transform.position + new Vector3(0.8f, 0f, 0f));
		Program.Wait(7f);
		Assert.Equal(logic.bountyCatch + logic.bountyBeat * 2, logic.currentScore);
		Assert.Equal(2, logic.Combo);
		// A pointer far from the path lets the shot through, costing a ball and the combo.
		Program.Hold(100f, 100f);
		Program.Wait(7f);
		Assert.Equal(logic.missCount - 1, logic.currentMissCount);
		Assert.Equal(0, logic.Combo);
	}

	[Fact]
	public void TheGlovesFollowTheHeldPointerExceptOverTheGui()
	{
		OpenGame();
		Program.Hold(200f, 100f);
		Program.Wait(Program.FrameTime);
		Vector3 held = logic.gloves.transform.position;
		Vector3 screen = logic.gloves.userCamera.WorldToScreenPoint(held);
		Assert.Equal(200f, screen.x, 2);
		Assert.Equal(100f, screen.y, 2);

		// This point lies over the HUD, so the gloves keep their last place.
		Program.Hold(720f, 440f);
		Program.Wait(Program.FrameTime);
		Assert.Equal(held, logic.gloves.transform.position);
	}

	[Fact]
	public void TheHudShowsTheScoreOnceTheComboTweensFinishAndOneMarkerPerBallLeft()
	{
		OpenGame();
		logic.Catch();
		Assert.Equal("2", hud.currentScore.text);
		logic.Catch();
		// The label lags behind the second catch until the combo tweens end; 1.1 s later it shows
		// 2 × 1 + 2 × 2 = 6 with a catch bounty of 2.
		Assert.Equal("2", hud.currentScore.text);
		Program.Wait(1.1f);
		Assert.Equal("6", hud.currentScore.text);

		logic.Miss();
		Assert.Equal(logic.missCount - 1, hud.missCount.Count(m => m.activeInHierarchy));
	}

	[Fact]
	public void GameOverSavesAndPostsTheBestAndShowsTheInterstitialOnResultsOneAndFive()
	{
		OpenGame();
		// Ads start now and get a frame to load the interstitial before the game ends.
		GoogleAdMobController.Instance.Initialize(false);
		Program.Wait(Program.FrameTime);
		logic.Catch();
		string output = Play.Output(() => {
			for (int i = 0; i < logic.missCount; i++)
				logic.Miss();
			Program.Wait(1.6f);
		});
		Assert.Equal(2, PlayerData.GetBestResult());
		Assert.Equal(2, platform.scores["SCORES_LEADERBOARD_ID"]);
		Assert.True(hud.resultPanel.activeInHierarchy);
		Assert.Equal("2", hud.scoresResult.text);
		Assert.Equal("2", hud.bestScoresResult.text);
		Assert.Contains("interstitial shown", output);

		// Results two to four show no interstitial and the fifth does; the frame before each lets
		// a closed interstitial reload.
		for (int result = 2; result <= 5; result++)
		{
			Program.Wait(Program.FrameTime);
			output = Play.Output(hud.ShowResult);
			Assert.Equal(result == 5, output.Contains("interstitial shown"));
		}
	}

	[Fact]
	public void PauseStopsTimeResumeBringsItBackAfterTheCameraAndLeaveEndsTheGame()
	{
		OpenGame();
		logic.Catch();
		Program.Click("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(hud.pausePanel.activeInHierarchy);
		Assert.Equal("2", hud.scoresPause.text);
		// While paused, 1.1 s of real time hands the view to the menu's tabloid camera.
		Program.Wait(1.1f);
		Assert.True(Play.Find<MenuGesture>().tabloidCamera.enabled);

		Program.Click("Resume");
		Assert.Equal(0f, Time.timeScale);
		Program.Wait(1.1f);
		Assert.Equal(1f, Time.timeScale);

		Program.Click("Pause");
		Program.Click("Leave");
		Assert.True(hud.resultPanel.activeInHierarchy);
	}

	[Fact]
	public void RestartReloadsTheGameAndExitGoesThroughLoadingToMain()
	{
		OpenGame();
		logic.FinishImmediately();
		Program.Click("Restart");
		Program.Wait(Program.FrameTime);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotSame(logic, Play.Find<GameLogic>());

		OpenGame();
		logic.FinishImmediately();
		Program.Click("Exit");
		Program.Wait(Program.FrameTime);
		Assert.Equal(1f, Time.timeScale);
		// Exit stores Main as the scene to open and goes to level 2, the Loading scene, as Start
		// does from Main.
		Assert.Equal("Main", PlayerData.GetCurrentScene());
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void TheComboIsCappedAndCombosAndGamesRunUnlockAchievements()
	{
		OpenGame();
		for (int i = 0; i < logic.maxCombo + 2; i++)
			logic.Catch();
		Assert.Equal(logic.maxCombo, logic.Combo);
		Assert.Equal(new[] { "X10_COMBO_ACHIEVEMENT_ID", "X20_COMBO_ACHIEVEMENT_ID", "X50_COMBO_ACHIEVEMENT_ID" },
			platform.achievements.Keys.Where(k => k.Contains("COMBO")));

		foreach (int runs in new[] { 5, 20, 50 })
		{
			// Each load of Game counts one more run, so starting at runs − 1 makes this load the
			// 5th, 20th and 50th.
			PlayerData.runGameCount = runs - 1;
			Application.LoadLevel("Game");
			Program.Wait(2 * Program.FrameTime);
		}
		Assert.Equal(3, platform.achievements.Keys.Count(k => k.StartsWith("NEVER_GIVE_UP")));
	}

	[Fact]
	public void TheBallsSpreadAndFlightTimeGrowWithTheRoundUpToTheirCaps()
	{
		OpenGame();
		Ball ball = logic.ball;
		foreach (int round in new[] { 0, 30 })
		{
			while (logic.currentRound < round)
				logic.Restart();
			// Round 0 gives minPosition × 3 and round 30 at most maxPosition × 3; over 200 shots
			// the third path point's x must reach 80 % of that without passing it.
			float spread = Math.Min(ball.maxPosition, ball.minPosition + ball.positionInc * round) * 3f;
			float widest = 0f;
			for (int i = 0; i < 200; i++)
			{
				ball.Shoot();
				widest = Math.Max(widest, Math.Abs(((Vector3[])ball.moving.Values["path"])[2].x));
			}
			Assert.InRange(widest, spread * 0.8f, spread);
			// Flight time falls by speedInc each round but not below maxSpeed.
			Assert.Equal(Math.Max(ball.maxSpeed, ball.minSpeed - ball.speedInc * round), (float)ball.moving.Values["time"]);
		}
	}

	[Fact]
	public void TheFirstZoneTouchedDecidesTheShot()
	{
		OpenGame();
		Collider ball = logic.ball.GetComponent<Collider>();
		// Only the first zone message, the catch, counts; the other two are ignored.
		logic.gloves.catchZone.gameObject.SendMessage("OnTriggerEnter", ball);
		logic.gloves.beatZone.gameObject.SendMessage("OnTriggerEnter", ball);
		logic.gloves.missZone.gameObject.SendMessage("OnTriggerEnter", ball);
		Assert.Equal(1, logic.Combo);
		Assert.Equal(logic.bountyCatch, logic.currentScore);
		Assert.Equal(logic.missCount, logic.currentMissCount);
	}

	[Fact]
	public void TheGoalWebTurnsByTheScreenQuarterOfTheMiss()
	{
		OpenGame();
		Gloves gloves = logic.gloves;
		// The user camera looks at (0, 1): left-bottom, right-bottom, right-top, left-top.
		float[,] quarters = { { -1f, 0f, 0f }, { 1f, 0f, 90f }, { 1f, 2f, 180f }, { -1f, 2f, 270f } };
		for (int i = 0; i < 4; i++)
		{
			logic.ball.transform.position = new Vector3(quarters[i, 0], quarters[i, 1], 1f);
			gloves.Restart();
			gloves.missZone.gameObject.SendMessage("OnTriggerEnter", logic.ball.GetComponent<Collider>());
			Assert.Equal(quarters[i, 2], gloves.goalweb.transform.rotation.eulerAngles.z);
		}
	}
}
