using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The game's online ranking screen, played at the host against the plugin stand-in.</summary>
	public class OnlineRankingTests
	{
		[Fact]
		public void BestTimeIsUploadedOnceAndShownInTheTopList()
		{
			var play = new Play();
			play.Do("A");
			GameMaster.Instance.SetHighScore(0, 83.25f);
			string board = play.Do("DOWN", "A", "A", "DOWN", "A", "A", "wait 4");

			Assert.Contains("[Ranking Menu]", board);
			Assert.Contains("1.", board);
			Assert.Contains("01:23:25", board);
			Assert.Contains("Player", board);
			Assert.Equal(83.25f, GameMaster.Instance.GetLastUploadedHighScore(0));
		}

		[Fact]
		public void RankingServerIsBusyAfterTwelveRequestsInFiveMinutes()
		{
			var play = new Play();
			play.Do("A");
			var manager = Object.FindObjectOfType<RankingManager>();
			var loading = Object.FindObjectOfType<MenuManager>().loadRanking;
			var busy = new System.Collections.Generic.List<bool>();
			for (int cup = 0; cup < 4; cup++)
			{
				// A fetch with a best time sends the score, the name once, and three lists.
				GameMaster.Instance.SetHighScore(cup, 90 + cup);
				manager.LoadRanking(cup);
				for (int i = 0; i < 100 && !manager.Finished; i++) Engine.Step();
				busy.Add(manager.Error && loading.errorText.text.Contains("busy"));
			}
			Assert.Equal(new[] { false, false, false, true }, busy);
		}
	}
}
