/*
 * Checks the main menu and options through Play.Do. Arrows move the '>' marker, and MINUS switches
 * every camera's targetDisplay between 1 and 0 while swapping the off-TV prompt. A and B open and
 * close Options, and the lowered music and effects volumes keep their values after a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuTests
	{
		[Fact]
		public void ArrowsMoveTheHoverAButtonOpensItsScreenAndMinusTogglesOffTV()
		{
			var play = new Play();
			string menu = play.Do("A");
			Assert.Contains("> Championship", menu);
			Assert.Contains("Enable off-TV play", menu);
			menu = play.Do("DOWN", "DOWN");
			Assert.Contains("> Multiplayer", menu);

			menu = play.Do("MINUS");
			Assert.Contains("Look at the Wii U GamePad", menu);
			Assert.Contains("(sprite wiiUgamepadIcon)", menu);
			Assert.All(Object.FindObjectsOfType<Camera>(), c => Assert.Equal(1, c.targetDisplay));
			menu = play.Do("MINUS");
			Assert.Contains("Enable off-TV play", menu);
			Assert.All(Object.FindObjectsOfType<Camera>(), c => Assert.Equal(0, c.targetDisplay));

			menu = play.Do("DOWN", "DOWN", "A");
			Assert.Contains("[Options]", menu);
			menu = play.Do("B");
			Assert.Contains("[Main ModeSelect]", menu);
			Assert.DoesNotContain("[Options]", menu);
		}

		[Fact]
		public void SoundOptionsAreSetSavedAndShownAfterARestart()
		{
			var play = new Play();
			string options = play.Do("A", "DOWN", "DOWN", "DOWN", "DOWN", "A");
			Assert.Contains("[Options]", options);
			float music0 = GameMaster.Instance.musicVolume, effects0 = GameMaster.Instance.effectsVolume;
			// Two LEFT presses lower the music slider, then DOWN moves to the effects slider and
			// one LEFT lowers it; both must end below their starting values.
			play.Do("LEFT", "LEFT", "DOWN", "LEFT");
			float music = GameMaster.Instance.musicVolume, effects = GameMaster.Instance.effectsVolume;
			Assert.True(music < music0 && effects < effects0);
			play.Do("B");

			options = play.Restart().Do("A", "DOWN", "DOWN", "DOWN", "DOWN", "A");
			Assert.Equal(music, GameMaster.Instance.musicVolume);
			Assert.Equal(effects, GameMaster.Instance.effectsVolume);
			// The expected text is formatted with two decimals in the invariant culture, so it
			// does not depend on the culture of the machine running the tests.
			Assert.Contains("Music slider: " + music.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), options);
		}
	}
}
