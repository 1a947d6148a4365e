using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Starts races: a GP from the menus, other races as the menus leave them in GameManager
	/// and then the track scene (by its name, as the loading scene loads it).</summary>
	public static class Races
	{
		/// <summary>The first GP of a new F1 season for one player, launched from the season hub; it
		/// returns once the track scene has loaded.</summary>
		public static void GrandPrix(Play play)
		{
			play.Do("A", "A", "A", "A", "PLUS");
			for (int frame = 0; frame < 900 && Application.loadedLevelName != "F1_USA"; frame++) Engine.Step();
		}

		/// <summary>A local multiplayer race for two players on one track, without AI cars.</summary>
		public static void Multiplayer(Play play, string track)
		{
			GameManager gameManager = GameManager.Instance;
			gameManager.Players = 2;
			gameManager.AssignController(1, new PlayerInput(1));
			gameManager.AssignController(2, new PlayerInput(2));
			gameManager.GameplayMode = GameMode.Multiplayer;
			gameManager.IncludeIA = false;
			gameManager.Laps = 2;
			gameManager.StageName = track;
			Engine.Load("F1_" + track);
		}

		/// <summary>The value of a "name: value" line of the screen.</summary>
		public static string Line(string screen, string name)
		{
			return screen.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();
		}

		/// <summary>The race clock's digits (minutes, seconds, hundredths) in seconds.</summary>
		public static float Clock(string screen)
		{
			int Digit(string name) { return screen.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(name + " (sprite number")).Select(l => l[name.Length + 15] - '0').First(); }
			return Digit("Minutes") * 60 + Digit("SecondsDec") * 10 + Digit("SecondsUn") + Digit("CentDec") / 10f + Digit("CentUn") / 100f;
		}

		/// <summary>The results row (0-based) that names the racer, and its time.</summary>
		public static (int row, string time) Result(string screen, string racer)
		{
			for (int row = 0; row < 10; row++)
				if (Line(screen, "Name" + row) == racer) return (row, Line(screen, "Time" + row));
			return (-1, null);
		}
	}

	public class RaceTests
	{
		[Fact]
		public void GrandPrixIsRacedToItsResultsAndHoldingTheThrottleBeatsCoasting()
		{
			var play = new Play();
			Races.GrandPrix(play);
			string player = GameManager.Instance.playerName;

			string intro = play.Do("wait 2");
			Assert.Equal("USA", Races.Line(intro, "TrackName"));
			Assert.Equal("3 Laps", Races.Line(intro, "Laps"));
			Assert.DoesNotContain("CountDown", intro);
			Assert.Contains("CountDown (sprite number3)", play.Do("wait 3.5"));
			Assert.Contains("CountDown (sprite number1)", play.Do("wait 2"));

			string racing = play.Do("hold ZR 20");
			Assert.Equal("1 / 3", Races.Line(racing, "Lap"));
			Assert.True(int.Parse(Races.Line(racing, "Speed")) > 200);
			Assert.InRange(Races.Clock(racing), 19.5f, 20.5f);
			Assert.NotNull(Races.Line(racing, "Position"));

			string results = play.Do("hold ZR 100", "wait 25");
			Assert.Equal("Results", Races.Line(results, "Title"));
			var (place, time) = Races.Result(results, player);
			Assert.Matches(@"^\d\d:\d\d:\d\d$", time);
			Assert.Equal(Host.Scenes.Points[place], GameManager.Instance.CupPoints[0]);
			Assert.True(GameMaster.Instance.finishedRace);
			Assert.Equal(10, Enumerable.Range(0, 10).Count(row => Races.Line(results, "Time" + row) != null));

			// A shows the standings, A again leaves through the loading scene to the GP's result.
			string standings = play.Do("A", "wait 2");
			Assert.Contains("  " + player + "  ", standings);
			string menu = play.Do("A", "wait 3");
			Assert.Equal("F1MainScene", Application.loadedLevelName);
			Assert.Contains("[Championship CircuitDone]", menu);

			// The same GP without the throttle: the player does not finish in time.
			var coast = new Play();
			Races.GrandPrix(coast);
			string out_ = coast.Do("wait 150");
			var (lastPlace, noTime) = Races.Result(out_, player);
			Assert.Equal("OUT", noTime);
			Assert.Equal(9, lastPlace);
			Assert.True(place < lastPlace);
			Assert.Equal(0, GameManager.Instance.CupPoints[0]);
			Assert.False(GameMaster.Instance.finishedRace);
		}
	}
}
