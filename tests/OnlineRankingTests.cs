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
	}
}
