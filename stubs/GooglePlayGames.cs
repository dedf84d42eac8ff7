// Stand-in for the Google Play Games plug-in: no sign-in service behind it. The player signs in at
// once, and what is reported or saved is kept in memory and printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
		void OnStateLoaded(bool success, int slot, byte[] data);
		byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);
		void OnStateSaved(bool success, int slot);
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;

		public Dictionary<string, double> achievements = new Dictionary<string, double>();
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		private Dictionary<int, byte[]> slots = new Dictionary<int, byte[]>();

		public bool authenticated { get; private set; }

		public ILocalUser localUser
		{
			get { return this; }
		}

		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		public void Authenticate(Action<bool> callback)
		{
			// Sign-in always succeeds at once, with no UI, whereas the real platform can fail and
			// calls back later.
			authenticated = true;
			Console.WriteLine("[play games] signed in");
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = progress;
			Console.WriteLine("[play games] achievement " + achievementID + ": " + progress + "%");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			Console.WriteLine("[play games] score " + score + " on " + board);
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("[play games] achievements: " + string.Join(", ", achievements.Keys));
		}

		public void ShowLeaderboardUI()
		{
			foreach (string board in scores.Keys)
				ShowLeaderboardUI(board);
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine("[play games] leaderboard " + board + ": " + (scores.ContainsKey(board) ? scores[board].ToString() : "no score"));
		}

		public void UpdateState(int slot, byte[] data, BasicApi.OnStateLoadedListener listener)
		{
			// Saves live only in memory for this run, and OnStateConflict is never called.
			slots[slot] = data;
			listener.OnStateSaved(true, slot);
		}

		public void LoadState(int slot, BasicApi.OnStateLoadedListener listener)
		{
			byte[] data;
			bool found = slots.TryGetValue(slot, out data);
			listener.OnStateLoaded(found, slot, data);
		}
	}
}
