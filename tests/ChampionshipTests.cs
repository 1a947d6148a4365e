/*
 * Plays a fresh game through Play.Do: three A presses reach an empty championship setup, a fourth
 * opens the season hub, and PLUS then loads the first GP's scene.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ChampionshipTests
	{
		[Fact]
		public void NewSeasonOpensTheHubAndPlusLaunchesTheFirstGP()
		{
			var play = new Play();
			string setup = play.Do("A", "A", "A");
			Assert.Contains("[Championship Setup]", setup);
			Assert.Contains("No data found", setup);
			Assert.Contains("> New", setup);

			string hub = play.Do("A");
			Assert.Contains("[Championship Preview]", hub);
			Assert.Contains("Season 1", hub);
			Assert.Contains("Track 1 / 10", hub);
			Assert.Contains("Next GP: USA", hub);
			Assert.Contains("Laps: 3", hub);

			play.Do("PLUS", "wait 3");
			Assert.Equal("F1_USA", Application.loadedLevelName);
			Assert.Equal("USA", GameManager.Instance.Cup.ActualTrackName);
		}
	}
}
