/*
 * Plays the last GP of a saved F1 season, for one player and for two. Each case is run once with
 * points that win the cup and once with points that lose it. The tests check the credits, the win
 * or lose screen, the placings it prints and the unlock that is saved. LastGrandPrix writes the
 * season straight into GameMaster and saves it, then restarts the program so the season is loaded
 * from the data folder.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SeasonTests
	{
		/// <summary>A saved season at its last GP, with the player's points and the AI's, and the
		/// players' cars upgraded to the top; the program is started again to load it.</summary>
		static Play LastGrandPrix(Play play, int playerPoints, int aiPoints, bool twoPlayers = false)
		{
			GameMaster gm = GameMaster.Instance;
			// Circuit index 9 is the tenth of ten, shown on the hub as Track 10 / 10.
			gm.raceCircuit = gm.raceCircuit1 = 9;
			gm.lastUnlockedCircuit = 9;
			for (int i = 0; i < 10; i++)
			{
				// Slot 0, and also slot 1 when twoPlayers is set, gets the players' points; every
				// other slot gets the AI's. With 200 against 150 the players lead, and with 0
				// against 150 they are behind every AI.
				gm.circuitPoints[i] = gm.circuitPoints1[i] = i == 0 || twoPlayers && i == 1 ? playerPoints : aiPoints;
			}
			gm.saveCarMaxSpeed = gm.saveCarAcceleration = gm.saveCarBrake = gm.saveCarKers = gm.saveCarDrag = 10;
			gm.saveCarMaxSpeed1 = gm.saveCarAcceleration1 = gm.saveCarBrake1 = gm.saveCarKers1 = gm.saveCarDrag1 = 10;
			gm.saveCarMaxSpeed2 = gm.saveCarAcceleration2 = gm.saveCarBrake2 = gm.saveCarKers2 = gm.saveCarDrag2 = 10;
			gm.SaveData();
			return play.Restart();
		}

		[Fact]
		public void TheLastGPWonGoesThroughTheCreditsToTheCupWinAndUnlocksTheNextCup()
		{
			var play = new Play();
			play.Do("A");
			LastGrandPrix(play, 200, 150);
			string hub = play.Do("A", "A", "A", "A");
			Assert.Contains("Track 10 / 10", hub);
			Assert.Contains("Next GP: Japan", hub);

			play.Do("PLUS", "wait 8", "hold ZR 130", "wait 20", "A", "wait 2", "A", "wait 4");
			Assert.Equal("F1Credits", Application.loadedLevelName);
			string win = play.Do("A", "A", "wait 4");
			Assert.Contains("[Championship CupWin]", win);
			Assert.Equal(1, GameMaster.Instance.lastUnlock);

			// The restart reloads from the data folder, so lastUnlock still at 1 shows the cup win
			// was saved.
			play.Restart().Do("A");
			Assert.Equal(1, GameMaster.Instance.lastUnlock);

			LastGrandPrix(play, 0, 150);
			play.Do("A", "A", "A", "A", "PLUS", "wait 8", "hold ZR 130", "wait 20", "A", "wait 2", "A");
			string lose = play.Do("wait 4");
			Assert.Contains("[Championship CupLose]", lose);
			Assert.Contains("Your position: 10th", lose);
		}

		[Fact]
		public void TwoPlayersTheChampionIsNamedAndTheSaveStillLoadsAfterTheWin()
		{
			var play = new Play();
			play.Do("A");
			LastGrandPrix(play, 200, 150, true);
			string hub = play.Do("A", "A", "DOWN", "A", "A");
			Assert.Contains("Player 1  200", hub);
			Assert.Contains("Player 2  200", hub);

			play.Do("PLUS", "wait 8", "hold ZR 130", "wait 20", "A", "wait 2", "A", "wait 4", "A", "A");
			string win = play.Do("wait 4");
			Assert.Contains("[Championship CupWin]", win);
			Assert.Contains("Player 1 win the Championship!", win);
			// The GP gave no points to the multiplayer wins board.
			Assert.All(GameManager.Instance.PlayerPoints, p => Assert.Equal(-1, p));

			play.Restart().Do("A");
			Assert.Equal(1, GameMaster.Instance.lastUnlock);

			LastGrandPrix(play, 0, 150, true);
			play.Do("A", "A", "DOWN", "A", "A", "PLUS", "wait 8", "hold ZR 130", "wait 20", "A", "wait 2", "A");
			string lose = play.Do("wait 4");
			Assert.Contains("Player 1: 9th", lose);
			Assert.Contains("Player 2: 10th", lose);
		}
	}
}
