// Stand-in for the Play Games plug-in (Prime31.PlayGameServices), not the real service: one local player, boards kept in a file of the data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Headless;
using UnityEngine;

namespace Prime31
{
	public enum GPGLeaderboardTimeScope { AllTime }

	/// <summary>Sign-in and leaderboards; answers come on the next frame through PlayGameServicesManager.</summary>
	public static class PlayGameServices
	{
		const string BOARDS_FILE = "Leaderboards.txt";
		static bool signedIn;

		static PlayGameServices()
		{
			Engine.Resetting += () => signedIn = false;
		}

		public static void enableDebugLog(bool on)
		{
		}

		public static void attemptSilentAuthentication()
		{
			Engine.NextFrame(() =>
			{
				signedIn = true;
				PlayGameServicesManager.RaiseSignedIn();
			});
		}

		public static bool isSignedIn() => signedIn;

		/// <summary>Keeps the lowest score per board, as a server would.</summary>
		public static void submitScore(string leaderboardId, int score, string tag)
		{
			var boards = Load();
			if (!boards.TryGetValue(leaderboardId, out int best) || score < best)
			{
				boards[leaderboardId] = score;
				File.WriteAllLines(BoardsPath(), boards.Select(b => b.Key + "=" + b.Value.ToString(CultureInfo.InvariantCulture)));
			}
		}

		/// <summary>The only player is first on every board where he has a score; rank 0 where he has none.</summary>
		public static void loadCurrentPlayerLeaderboardScore(string leaderboardId, GPGLeaderboardTimeScope scope, bool friendsOnly)
		{
			Engine.NextFrame(() =>
			{
				bool has = Load().TryGetValue(leaderboardId, out int score);
				PlayGameServicesManager.RaisePlayerScore(leaderboardId, has ? 1 : 0, score);
			});
		}

		/// <summary>The board's scores, best first.</summary>
		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope scope, bool friendsOnly, bool reload)
		{
			Engine.NextFrame(() =>
			{
				var scores = new List<int>();
				if (Load().TryGetValue(leaderboardId, out int score))
					scores.Add(score);
				PlayGameServicesManager.RaiseScores(leaderboardId, scores);
			});
		}

		public static void showLeaderboard(string leaderboardId) => Engine.Print("leaderboard " + leaderboardId);

		public static void showLeaderboards() => Engine.Print("leaderboards");

		static string BoardsPath() => Path.Combine(Application.persistentDataPath, BOARDS_FILE);

		// One board a line: ID=SCORE.
		static Dictionary<string, int> Load()
		{
			var boards = new Dictionary<string, int>();
			if (File.Exists(BoardsPath()))
				foreach (string line in File.ReadAllLines(BoardsPath()))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0)
						boards[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
				}
			return boards;
		}
	}

	/// <summary>The sign-in and leaderboard answers, which the game's listener subscribes to.</summary>
	public static class PlayGameServicesManager
	{
		public static event Action signedInEvent;
		/// <summary>Board, the player's rank (0: no score yet) and score.</summary>
		public static event Action<string, int, int> playerScoreLoadedEvent;
		/// <summary>Board and its scores, best first.</summary>
		public static event Action<string, List<int>> scoresLoadedEvent;

		static PlayGameServicesManager()
		{
			Engine.Resetting += () =>
			{
				signedInEvent = null;
				playerScoreLoadedEvent = null;
				scoresLoadedEvent = null;
			};
		}

		internal static void RaiseSignedIn() => signedInEvent?.Invoke();
		internal static void RaisePlayerScore(string leaderboardId, int rank, int score) => playerScoreLoadedEvent?.Invoke(leaderboardId, rank, score);
		internal static void RaiseScores(string leaderboardId, List<int> scores) => scoresLoadedEvent?.Invoke(leaderboardId, scores);
	}
}
