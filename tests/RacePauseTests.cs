/*
 * Opens the pause menu during races and steps through it with typed commands. In a one-player GP
 * the menu has no Restart, the clock and Time.timeScale stop, Continue resumes, and Exit with a
 * Yes confirmation leads to the championship menu. In a two-player race the menu follows the
 * player who opened it, Restart reloads the same track with time and sound back on, and Exit
 * returns to the mode select.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RacePauseTests
	{
		[Fact]
		public void PlusPausesForItsPlayerContinueResumesRestartReloadsAndExitLeavesToTheMenu()
		{
			// A GP: the menu is [Continue, Exit], the restart button removed.
			var play = new Play();
			Races.GrandPrix(play);
			play.Do("wait 7.5", "hold ZR 5");
			string paused = play.Do("PLUS");
			Assert.Equal("Pause", Races.Line(paused, "Title"));
			Assert.Contains("> Continue", paused);
			Assert.DoesNotContain("Restart", paused);
			Assert.Null(Races.Line(paused, "Position"));
			Assert.Equal(0, Time.timeScale);
			// Two seconds waited while paused leave the clock digits as they were, since timeScale
			// is 0.
			Assert.Equal(Races.Clock(paused), Races.Clock(play.Do("wait 2")));

			string resumed = play.Do("A", "wait 1");
			Assert.Null(Races.Line(resumed, "Title"));
			Assert.NotNull(Races.Line(resumed, "Position"));
			Assert.True(Races.Clock(resumed) > Races.Clock(paused));

			play.Do("PLUS");
			Assert.Contains("> Exit", play.Do("DOWN"));
			string confirm = play.Do("A");
			Assert.Equal("Are you sure?", Races.Line(confirm, "Question"));
			Assert.Contains("> Yes", confirm);
			Assert.Contains("> No", play.Do("DOWN"));
			// No on the confirmation goes back to the pause menu with Exit still selected.
			Assert.Contains("> Exit", play.Do("A"));
			Assert.Contains("> Yes", play.Do("A"));
			string menu = play.Do("A", "wait 3");
			Assert.Equal("F1MainScene", Application.loadedLevelName);
			Assert.Contains("[Championship Preview]", menu);
			Assert.Equal(1, Time.timeScale);

			// Two players: player 2 pauses, only player 2 closes it; Restart reloads the same track.
			var race = new Play();
			Races.Multiplayer(race, "Italy");
			race.Do("wait 8", "hold ZR 5");
			string menu2 = race.Do("2:PLUS");
			Assert.Contains("Restart", menu2);
			Assert.Contains("Pause", race.Do("PLUS"));
			Assert.Contains("> Restart", race.Do("DOWN", "2:DOWN"));
			Assert.Contains("> Yes", race.Do("2:A"));
			race.Do("2:A", "wait 1.5");
			Assert.Equal("F1_Italy", Application.loadedLevelName);
			string again = race.Do("wait 1");
			Assert.Equal("Italy", Races.Line(again, "TrackName"));
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(1, AudioListener.volume);

			race.Do("wait 7");
			race.Do("PLUS", "DOWN", "DOWN");
			Assert.Contains("> Yes", race.Do("A"));
			Assert.Contains("[Main ModeSelect]", race.Do("A", "wait 3"));
		}
	}
}
