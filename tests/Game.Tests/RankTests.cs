using UnityEngine;
using Xunit;

// Job 27, rankings and achievements: the distance ranking kept by the server, best first, and the
// leaderboard scores and achievements reported to Play Games.
public class RankTests
{
	static string Label(string name) { return Play.Field<UILabel>(RankTotalClass.total_rank_init, name).text; }

	static void AtMeters(int meters)
	{
		GameDatabase.GetInstance().DictionarySetData("userData1", 1, (meters / 20).ToString());	// each map is 20 m
	}

	[Fact]
	public void RankingKeepsEachPlayersBestDistanceAndListsThemBestFirst()
	{
		using (Play first = Play.NewPlayer("First"))
		{
			Play.ClosePopups();
			AtMeters(60);
			Play.Click(ButtonTag.RankDataList);
			Play.Wait(2f);
			Assert.Equal(new[] { "60" }, first.Server.PlayerOf(first.UserId).Rank.Values);	// under the app's country
			Assert.True(RankTotalClass.RankTop100_gObj.activeSelf);
			Assert.Equal("1. 60m\n", Label("lab_rankList"));

			// A lower distance than the one ranked only reloads the list.
			GameManager.gm.POPUP_TapList_CLOSE(null);
			AtMeters(20);
			Play.Click(ButtonTag.RankDataList);
			Play.Wait(2f);
			Assert.Equal(new[] { "60" }, first.Server.PlayerOf(first.UserId).Rank.Values);	// under the app's country

			Fresh.Launch();
			Play second = new Play(first.Server, "second");
			second.Enter("Second");
			Play.ClosePopups();
			AtMeters(40);
			Play.Click(ButtonTag.RankDataList);
			Play.Wait(2f);
			Assert.Equal("1. 60m\n2. 40m\n", Label("lab_rankList"));
			Assert.Equal("2. 40m", Label("lab_myRank"));
		}
	}

	[Fact]
	public void StartReportsTheScoresAndTheLoginAchievementAndTheLeaderboardButtonAddsTheDistance()
	{
		int scores = Social.reportedScores.Count, progress = Social.reportedProgress.Count;
		using (Play play = Play.NewPlayer())
		{
			string[] boards = DataTests.Table("g_leader_id");
			Assert.Equal(new[] { boards[1], boards[2] }, Social.reportedScores.GetRange(scores, 2).ConvertAll(s => s.Key));	// not the distance: 0 m
			Assert.Equal(DataTests.Table("g_ach_id_4")[0], Social.reportedProgress[progress].Key);	// the first login
			Assert.Equal(100.0, Social.reportedProgress[progress].Value);

			Play.ClosePopups();
			AtMeters(60);
			int shown = Social.leaderboardUICount;
			scores = Social.reportedScores.Count;
			Play.Click(ButtonTag.GooglaLeaderBoardSend);
			Play.Wait(2f);
			Assert.Equal(new System.Collections.Generic.KeyValuePair<string, long>(boards[0], 60), Social.reportedScores[scores]);
			Assert.Equal(shown + 1, Social.leaderboardUICount);
		}
	}
}
