// Stand-in for Unity's Social API (UnityEngine.Social): a signed-in local user; scores and achievement progress are recorded and answer true.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();

		// What the game reported, in order: (leaderboard id, score) and (achievement id, progress).
		public static readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();
		public static readonly List<KeyValuePair<string, double>> reportedProgress = new List<KeyValuePair<string, double>>();
		public static int leaderboardUICount;

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reportedScores.Add(new KeyValuePair<string, long>(board, score));
			if (callback != null)
				callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reportedProgress.Add(new KeyValuePair<string, double>(achievementID, progress));
			if (callback != null)
				callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			leaderboardUICount++;
		}
	}
}
