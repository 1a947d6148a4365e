using RacingGameKit;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TimeTrialTests
	{
		/// <summary>Plays the previewed cup: `start` seconds after Play the player holds the throttle for
		/// 45 s, lets go for `coast` seconds and holds it to the finish; it returns the laps board.</summary>
		static string Run(Play play, float start, float coast)
		{
			play.Do("A", "wait " + start, "hold ZR 45");
			Assert.Single(Object.FindObjectOfType<Race_Manager>().RegisteredRacers);
			return play.Do("wait " + coast, "hold ZR 90", "wait 3");
		}

		[Fact]
		public void ACupRunToItsEndKeepsTheBetterTimeAsTheBestAlsoAfterARestart()
		{
			var play = new Play();
			play.Do("A", "DOWN", "A");
			// The flags as a practice of the season leaves them: the time trial goes on to its end.
			GameMaster.Instance.isTraining = GameMaster.Instance.isTraining1 = true;
			string preview = play.Do("A");
			Assert.Contains("[Time Trial PrePlay Menu]", preview);
			Assert.Contains("Cup USA: USA", preview);
			Assert.Equal("00:00:00", Races.Line(preview, "BestTime"));

			string board = Run(play, 13, 3);
			Assert.Equal("00:28:20", Races.Line(board, "Time2"));
			Assert.Matches(@"^01:3\d:\d\d$", Races.Line(board, "Total"));
			string best = Races.Line(play.Do("A", "wait 5"), "BestTime");
			Assert.Matches(@"^01:3\d:\d\d$", best);

			// Slower: the second lap, coasted longer than its record, is shown "+", and the best time stays.
			board = Run(play, 13, 6);
			Assert.StartsWith("+ 00:0", Races.Line(board, "Record1"));
			preview = play.Do("A", "wait 5");
			Assert.Contains("[Time Trial PrePlay Menu]", preview);
			Assert.Equal(best, Races.Line(preview, "BestTime"));

			// Faster: the laps are "-" against their records, and the best time is replaced.
			board = Run(play, 10, 0);
			Assert.StartsWith("- 00:03:", Races.Line(board, "Record0"));
			Assert.StartsWith("- 00:00:", Races.Line(board, "Record1"));
			string better = Races.Line(play.Do("A", "wait 5"), "BestTime");
			Assert.True(string.CompareOrdinal(better, best) < 0, better + " < " + best);

			Assert.Equal(better, Races.Line(play.Restart().Do("A", "DOWN", "A", "A"), "BestTime"));

			// A cup of two laps leaves the record of the third lap as it is.
			float third = GameMaster.Instance.timeTrial1[2];
			GameManager.Instance.Laps = 2;
			Run(play, 10, 0);
			Assert.Equal(0, GameMaster.Instance.timeTrialActual[2]);
			Assert.True(third > 0);
			Assert.Equal(third, GameMaster.Instance.timeTrial1[2]);
		}
	}
}
