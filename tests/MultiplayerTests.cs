/*
 * Plays a three-player local race. Players 2 and 3 act through the "n:" prefix, join with A, and
 * player 3 retunes its car. The track grid and a one-lap setting are then checked, and the race
 * runs with all three holding ZR. Last come the split-screen camera placement, the finishing order
 * and the points board.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MultiplayerTests
	{
		[Fact]
		public void ThreePlayersJoinRaceInSplitScreenAndSeeTheWinsBoard()
		{
			var play = new Play();
			play.Do("A", "DOWN", "DOWN", "A", "A", "2:A", "3:A");
			// Player 3 moves three levels from drag to top speed in its garage slot.
			string tuned = play.Do("3:DOWN", "3:DOWN", "3:DOWN", "3:DOWN", "3:LEFT", "3:LEFT", "3:LEFT",
				"3:UP", "3:UP", "3:UP", "3:UP", "3:RIGHT", "3:RIGHT", "3:RIGHT");
			Assert.Contains("Tokens: Player 3 (Tokens: 0)", tuned);
			Assert.Contains("Slot (sprite slot) x8", tuned);

			string grid = play.Do("A", "2:A", "3:A", "A");
			Assert.Equal(3, GameManager.Instance.Players);
			Assert.Contains("[Multiplayer Local TrackSelect]", grid);
			Assert.Equal(9, grid.Split('\n').Count(l => l.Trim() == "Lock: Locked"));
			Assert.Equal("1", Races.Line(play.Do("A", "LEFT", "LEFT"), "Laps"));

			string racing = play.Do("PLUS", "wait 10", "hold ZR 2:ZR 3:ZR 20");
			Assert.Equal("F1_USA", Application.loadedLevelName);
			Assert.Equal(3, racing.Split('\n').Count(l => l.Trim() == "Lap: 1 / 1"));
			Rect[] views = Enumerable.Range(0, 3).Select(i => GameObject.Find("GameCamera" + i).GetComponent<Camera>().rect).ToArray();
			// Only the corners of the three views are compared, as (x, y) pairs: top left, top
			// right and bottom left.
			Assert.Equal(new[] { (0f, 0.51f), (0.5f, 0.51f), (0f, 0f) }, views.Select(r => (r.x, r.y)));

			string results = play.Do("hold ZR 2:ZR 3:ZR 60", "wait 25");
			Assert.Equal(new[] { "Player 3", "Player 1", "Player 2" }, Enumerable.Range(0, 3).Select(i => Races.Line(results, "Name" + i)));

			string board = play.Do("A", "wait 5");
			Assert.Contains("[Multiplayer Local RaceLeaderboard]", board);
			// Points here go 25, 18 and 15 by place, each row giving the total and this race's
			// gain; the first player is listed as Player GamePad.
			Assert.Equal("Player 3  25  +25", Races.Line(board, "Row0"));
			Assert.Equal("Player GamePad  18  +18", Races.Line(board, "Row1"));
			Assert.Equal("Player 2  15  +15", Races.Line(board, "Row2"));
			Assert.Null(Races.Line(board, "Row3"));
			Assert.Contains("[Multiplayer Local TrackSelect]", play.Do("A"));
		}
	}
}
