// Stand-in for the Unity engine (4.x API): the Social front of the active platform, and the phone's
// Java bridge, which hands back stand-in objects.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static readonly ISocialPlatform none = new NoPlatform();
		private static ISocialPlatform active;

		/// <summary>Until a platform is activated, the local user is not signed in and nothing is reported.</summary>
		public static ISocialPlatform Active
		{
			// Unset, this platform never signs in or reports; Unity defaults to its own platform.
			get { return active ?? none; }
			set { active = value; }
		}

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		private class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser
			{
				get { return this; }
			}

			public bool authenticated
			{
				get { return false; }
			}

			public void Authenticate(Action<bool> callback)
			{
				callback(false);
			}

			public void ReportProgress(string achievementID, double progress, Action<bool> callback)
			{
				callback(false);
			}

			public void ReportScore(long score, string board, Action<bool> callback)
			{
				callback(false);
			}

			public void ShowAchievementsUI()
			{
			}

			public void ShowLeaderboardUI()
			{
			}
		}
	}

	public class AndroidJavaObject
	{
		/// <summary>The stand-in device's android_id setting.</summary>
		public const string DeviceId = "STAND-IN-DEVICE";

		public T Call<T>(string methodName, params object[] args)
		{
			return Answer<T>(args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Answer<T>(args);
		}

		public T GetStatic<T>(string fieldName)
		{
			return Answer<T>(new object[0]);
		}

		private static T Answer<T>(object[] args)
		{
			// Unlike Unity, which calls into Java, the method name is ignored: a string is the
			// fixed id if the arguments include android_id, else empty, and any other type is
			// answered with a new AndroidJavaObject.
			if (typeof(T) == typeof(string))
				return (T)(object)(Array.IndexOf(args, "android_id") >= 0 ? DeviceId : string.Empty);
			return (T)(object)new AndroidJavaObject();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}
	}
}
