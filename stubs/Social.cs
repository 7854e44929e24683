// Stand-in for Unity's Social API and the Google Play Games plug-in (a sign-in and games
// service, not rebuilt here): activating the platform makes it Social.Active, its local user
// signs in, reports are kept and printed, and the achievements and leaderboard views print what
// was kept. The plug-in types that src/ only names are bare declarations.
using System;
using System.Collections.Generic;
using System.Linq;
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

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform { }
}

namespace UnityEngine
{
	public static class Social
	{
		sealed class NoUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
		}

		sealed class NoPlatform : ISocialPlatform
		{
			public ILocalUser localUser { get; } = new NoUser();
			public void ReportProgress(string id, double progress, Action<bool> callback) { callback(false); }
			public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
			public void ShowAchievementsUI() { }
			public void ShowLeaderboardUI() { }
		}

		static ISocialPlatform s_active;
		public static ISocialPlatform Active { get { return s_active ?? (s_active = new NoPlatform()); } set { s_active = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public sealed class PlayGamesPlatform : ISocialPlatform
	{
		sealed class User : ILocalUser
		{
			public bool authenticated { get; private set; }
			/// <summary>
			/// Sign-in succeeds at once and always passes true. The Google Play Games plug-in signs
			/// in through the games service and can pass false.
			/// </summary>
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}

		readonly Dictionary<string, double> m_achievements = new Dictionary<string, double>();
		readonly Dictionary<string, long> m_scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Instance { get; internal set; }
		public ILocalUser localUser { get; } = new User();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			UnityEngine.Social.Active = Instance;
			return Instance;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			// Keeps only the highest progress for each achievement, prints the value that was
			// reported, and always answers true. The plug-in sends the report to the games service
			// instead.
			m_achievements[achievementID] = Math.Max(progress, m_achievements.TryGetValue(achievementID, out var p) ? p : 0);
			UnityEngine.Engine.Print("games service: achievement " + achievementID + " progress " + progress);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			m_scores[board] = Math.Max(score, m_scores.TryGetValue(board, out var s) ? s : 0);
			UnityEngine.Engine.Print("games service: score " + score + " on " + board);
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			// Prints the progress kept so far, where the plug-in opens the games service's
			// achievements screen.
			UnityEngine.Engine.Print("games service: achievements: " + (m_achievements.Count == 0 ? "none" : string.Join(", ", m_achievements.Select(a => a.Key + " " + a.Value))));
		}

		public void ShowLeaderboardUI()
		{
			UnityEngine.Engine.Print("games service: leaderboards: " + (m_scores.Count == 0 ? "none" : string.Join(", ", m_scores.Select(a => a.Key + " " + a.Value))));
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public sealed class PlayGamesClientConfiguration
	{
		public sealed class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}

	public enum ResponseStatus { }
	public enum CommonStatusCodes { }
	public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public class PendingResult<R> { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject { }
}
