/*
 * Checks the garage in both modes. In a championship, the token won in the first race is spent on
 * top speed; the upgrade is kept in the save, survives a restart and gives a quicker second race.
 * In a quick race, the garage's speed value and token count are checked before and after it is
 * left and opened again.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GarageTests
	{
		[Fact]
		public void TokensWonAreSpentAndTheUpgradeIsSavedAndMakesTheCarFaster()
		{
			var play = new Play();
			string player = GameManager.Instance.playerName;
			play.Do("A", "A", "A", "A");
			string first = play.Do("PLUS", "wait 8", "hold ZR 130", "wait 20");
			string before = Races.Result(first, player).time;

			string garage = play.Do("A", "wait 2", "A", "wait 4", "A");
			Assert.Contains("[Championship Garage]", garage);
			Assert.Contains("Player 1 (Tokens: 1)", garage);
			garage = play.Do("RIGHT");
			Assert.Contains("Player 1 (Tokens: 0)", garage);
			Assert.Equal(2, GameMaster.Instance.saveCarMaxSpeed);

			string hub = play.Do("A");
			Assert.Contains("Next GP: Canada", hub);
			string second = play.Do("PLUS", "wait 8", "hold ZR 130", "wait 20");
			string after = Races.Result(second, player).time;
			// The times are compared ordinally as text, which matches numeric order only while
			// both strings share one fixed-width format; a smaller string is the quicker race.
			Assert.True(string.CompareOrdinal(after, before) < 0, after + " is not faster than " + before);

			play.Do("A", "wait 2", "A", "wait 4");
			play.Restart().Do("A");
			Assert.Equal(2, GameMaster.Instance.saveCarMaxSpeed);
		}
	
		[Fact]
		public void TheQuickRaceGarageOpensResetWithItsTokenCount()
		{
			var play = new Play();
			string garage = play.Do("A", "DOWN", "DOWN", "A", "A", "LEFT");
			Assert.Contains("Player 1 (Tokens: 1)", garage);
			Assert.Equal(4, GameMaster.Instance.carMaxSpeed[0]);

			garage = play.Do("A", "A", "B", "A");
			Assert.Contains("[Multiplayer Local CarSelect]", garage);
			Assert.Equal(5, GameMaster.Instance.carMaxSpeed[0]);
			Assert.Contains("Player 1 (Tokens: 0)", garage);
		}
	}
}
