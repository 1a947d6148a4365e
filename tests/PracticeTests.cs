/*
 * Drives the program through Play's typed commands into a practice of the next GP and into a
 * training race. For each it checks the loaded track, the single registered racer and the results,
 * then what is left behind: the season hub with its progress untouched, or the local multiplayer
 * menu.
 */
using RacingGameKit;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PracticeTests
	{
		[Fact]
		public void PracticeOfTheNextGPLeavesTheSeasonAsItWasAndReturnsToTheHub()
		{
			var play = new Play();
			// The screen after these four A's is kept as the hub, so it can be compared whole with
			// the screen shown after the practice.
			string hub = play.Do("A", "A", "A", "A");
			Assert.Contains("PLUS: race   X: practice", play.Do("X"));

			play.Do("X", "wait 10");
			Assert.Equal("F1_USA", Application.loadedLevelName);
			Assert.Single(Object.FindObjectOfType<Race_Manager>().RegisteredRacers);
			string results = play.Do("hold ZR 130", "wait 3");
			Assert.Equal("Results", Races.Line(results, "Title"));
			Assert.Equal("Player", Races.Line(results, "Name0"));

			Assert.Equal(hub, play.Do("A", "wait 5"));
			// Both stay 0 and B still finds no data, so the practice did not move the season on.
			Assert.Equal(0, GameMaster.Instance.raceCircuit);
			Assert.Equal(0, GameMaster.Instance.saveCarPoints);
			Assert.Contains("No data found", play.Do("B"));
		}

		[Fact]
		public void TrainingRacesTheHoveredCarAloneAndReturnsToTheMenu()
		{
			var play = new Play();
			play.Do("A", "DOWN", "DOWN", "DOWN", "A");
			Assert.Contains("> Jeep", play.Do("DOWN"));

			play.Do("PLUS", "wait 10");
			Assert.Equal("Track_Training", Application.loadedLevelName);
			Assert.Equal(GameMode.Training, GameManager.Instance.GameplayMode);
			Assert.Equal(CarType.Jeep, GameManager.Instance.PlayerCar(1));
			Assert.Single(Object.FindObjectOfType<Race_Manager>().RegisteredRacers);
			string results = play.Do("hold ZR 130", "wait 3");
			Assert.Equal("Results", Races.Line(results, "Title"));

			string menu = play.Do("A", "wait 5");
			Assert.Equal("MainScene", Application.loadedLevelName);
			Assert.Contains("[Multiplayer Local CarSelect]", menu);
		}
	}
}
