/*
 * Lazily created singleton over Unity's Social API, backed by Google Play Games. Initialize
 * activates the platform once and signs in, then raises OnInitializeComplete whether sign-in
 * succeeded or not. The unlock and score methods skip reporting while the user is not
 * authenticated and ignore the report's result.
 */
using UnityEngine;

using System;

public class SocialController {
	
	private static SocialController _instance;

	/// <summary>
	/// Raised from the sign-in callback after both a success and a failure, so listeners cannot
	/// read the sign-in outcome from it.
	/// </summary>
	public event Action OnInitializeComplete;

	private bool isInitialized;
	
	public static SocialController Instance {
		get
		{
			// Created on first access; every later call returns the same object.
			if (_instance == null)
				_instance = new SocialController();
			
			return _instance;
		}
	}

	public void Initialize(bool isTesting) {
		if (isInitialized) {
			return;
		}

		// Set before sign-in finishes, so a second call returns at once even while the first
		// sign-in is still pending.
		isInitialized = true;
		
		if (isTesting) {
			GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		}

		// Makes Play Games the provider behind Social.Active, which the casts below rely on.
		GooglePlayGames.PlayGamesPlatform.Activate();

		Social.localUser.Authenticate((bool isSuccess) => {
			if (OnInitializeComplete != null) {
				OnInitializeComplete();
			}
		});
	}

	/// <summary>
	/// Passed unchanged as Play Games leaderboard and achievement identifiers.
	/// </summary>
	private string scoresLeaderboardID = "SCORES_LEADERBOARD_ID";

	private string x10ComboAchivementID = "X10_COMBO_ACHIEVEMENT_ID";
	private string x20ComboAchivementID = "X20_COMBO_ACHIEVEMENT_ID";
	private string x50ComboAchivementID = "X50_COMBO_ACHIEVEMENT_ID";

	private string everyDaysPlayerAchivementID = "EVERY_DAYS_PLAYER_ACHIEVEMENT_ID";
	private string everyDaysPlayer2AchivementID = "EVERY_DAYS_PLAYER_2_ACHIEVEMENT_ID";
	private string everyDaysPlayer3AchivementID = "EVERY_DAYS_PLAYER_3_ACHIEVEMENT_ID";

	private string neverGiveUpAchivementID = "NEVER_GIVE_UP_ACHIEVEMENT_ID";
	private string neverGiveUp2AchivementID = "NEVER_GIVE_UP_2_ACHIEVEMENT_ID";
	private string neverGiveUp3AchivementID = "NEVER_GIVE_UP_3_ACHIEVEMENT_ID";

	/// <summary>
	/// Listener for Play Games cloud state, which reads and writes slot 0.
	/// </summary>
	private class GooglePlayGamesCloudController : GooglePlayGames.BasicApi.OnStateLoadedListener {

		private void SaveState() {
			byte[] data = new byte[0];
			int slot = 0;
			((GooglePlayGames.PlayGamesPlatform)Social.Active).UpdateState(slot, data, this);
		}
		
		public void OnStateSaved(bool success, int slot) { }

		private void LoadState() {
			int slot = 0;
			((GooglePlayGames.PlayGamesPlatform)Social.Active).LoadState(slot, this);
		}
		
		public void OnStateLoaded(bool success, int slot, byte[] data) {
			if (success) {
				
			}
			else {
				
			}
		}
		
		/// <summary>
		/// On a conflict, an empty array is returned as the resolved data.
		/// </summary>
		public byte[] OnStateConflict(int slot, byte[] local, byte[] server) {
			return new byte[0];
		}
		
		private byte[] MyEncrypter(bool encrypt, byte[] data) {
			if (encrypt) {
				byte[] bytes = new byte[0];
				return bytes;
			}
			else {
				byte[] bytes = new byte[0];
				return bytes;
			}
		}
	}

	public void ShowAchivement() {
		// Unlike the unlock methods, this opens the UI without checking authentication.
		Social.ShowAchievementsUI();
	}

	// x10ComboAchivementID
	public void UnlockX10ComboAchivement() {
		if (!Social.localUser.authenticated) {
			return;
		}

		// Progress 100 reports the achievement as fully unlocked; the success flag is ignored.
		Social.ReportProgress(x10ComboAchivementID, 100F, (bool success) => {});
	}

	// x20ComboAchivementID
	public void UnlockX20ComboAchivement() {
		if (!Social.localUser.authenticated) {
			return;
		}
		
		Social.ReportProgress(x20ComboAchivementID, 100F, (bool success) => {});
	}

	// x50ComboAchivementID
	public void UnlockX50ComboAchivement() {
		if (!Social.localUser.authenticated) {
			return;
		}
		
		Social.ReportProgress(x50ComboAchivementID, 100F, (bool success) => {});
	}

	// everyDaysPlayerAchivementID
	public void UnlockEveryDaysPlayerAchivement() {
		if (!Social.localUser.authenticated) {
			return;
		}
		
		// Unlocked by the daily-streak check when the streak reaches 1; the 2 and 3 variants are
		// unlocked at 4 and 9.
		Social.ReportProgress(everyDaysPlayerAchivementID, 100F, (bool success) => {});
	}
	
	// everyDaysPlayer2AchivementID
	public void UnlockEveryDaysPlayer2Achivement() {
		if (!Social.localUser.authenticated) {
			return;
		}
		
		Social.ReportProgress(everyDaysPlayer2AchivementID, 100F, (bool success) => {});
	}
	
	// everyDaysPlayer3AchivementID
	public void UnlockEveryDaysPlayer3Achivement() {
		if (!Social.localUser.authenticated) {
			return;
		}
		
		Social.ReportProgress(everyDaysPlayer3AchivementID, 100F, (bool success) => {});
	}

	// neverGiveUpAchivementID
	public void UnlockNeverGiveUpAchivement() {
		if (!Social.localUser.authenticated) {
			return;
		}
		
		Social.ReportProgress(neverGiveUpAchivementID, 100F, (bool success) => {});
	}
	
	// neverGiveUp2AchivementID
	public void UnlockNeverGiveUp2Achivement() {
		if (!Social.localUser.authenticated) {
			return;
		}
		
		Social.ReportProgress(neverGiveUp2AchivementID, 100F, (bool success) => {});
	}
	
	// neverGiveUp3AchivementID
	public void UnlockNeverGiveUp3Achivement() {
		if (!Social.localUser.authenticated) {
			return;
		}
		
		Social.ReportProgress(neverGiveUp3AchivementID, 100F, (bool success) => {});
	}






	public void ShowLeaderboard() {
		Social.ShowLeaderboardUI();
	}

	public void ShowScoresLeaderboard() {
		// Checks only that Initialize ran, not that sign-in succeeded.
		if (!isInitialized) {
			return;
		}

		((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(scoresLeaderboardID);
	}

	public void PostScoreToScoresLeaderbord(int score) {
		if (!Social.localUser.authenticated) {
			return;
		}

		// The int score widens to the long that ReportScore takes; the success flag is ignored.
		Social.ReportScore(score, scoresLeaderboardID, (bool success) => {});
	}
}
