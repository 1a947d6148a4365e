using RacingGameKit.RGKCar;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RaceScriptsTests
	{
		/// <summary>Puts a car off the road, on the grass below the track.</summary>
		static void OffTheRoad(GameObject car)
		{
			Vector3 p = car.transform.position;
			car.transform.position = new Vector3(p.x, Host.Scenes.Grass, p.z);
		}

		[Fact]
		public void GrassTakesGripAndAStoppedAICarOffTheRoadIsPutBackOnIt()
		{
			var play = new Play();
			Races.GrandPrix(play);
			play.Do("wait 1");
			GameObject stalled = GameObject.Find("AI3"), running = GameObject.Find("AI4"), player = GameObject.Find("Player");
			RGKCar_WheelData grip = stalled.GetComponent<RGKCar_Setup>().WheelData;
			float roadGrip = grip.FrontWheelGrip;

			// AI3 stalls on the grid and is pushed off the road: on the grass its wheels lose grip.
			stalled.GetComponent<RGKCar_Engine>().MaxSpeedKM = 0;
			OffTheRoad(stalled);
			play.Do("wait 1");
			Assert.True(grip.FrontWheelGrip < roadGrip);
			Assert.Equal(0.2f, grip.FrontWheelSideGrip);

			// Stopped for 3 s of the race, it is put back on the road, and its grip comes back.
			play.Do("wait 7");
			Assert.Equal(Host.Scenes.Grass, stalled.transform.position.y);
			play.Do("wait 3");
			Assert.Equal(0, stalled.transform.position.y);
			Assert.Equal(roadGrip, grip.FrontWheelGrip);

			// A car running on the grass is slower but, still moving, stays there.
			play.Do("wait 10");
			float onRoad = running.GetComponent<RGKCar_Engine>().SpeedAsKM;
			OffTheRoad(running);
			play.Do("wait 3");
			Assert.True(running.GetComponent<RGKCar_Engine>().SpeedAsKM < onRoad - 10);
			Assert.Equal(Host.Scenes.Grass, running.transform.position.y);

			// The player's car goes back on the road with the right stick's button.
			OffTheRoad(player);
			play.Do("STICK_R");
			Assert.Equal(0, player.transform.position.y);

			// Two players: the kit's split-screen HUD prints each player's place and lap.
			var race = new Play();
			Races.Multiplayer(race, "Italy");
			string hud = race.Do("wait 9", "hold 2:ZR 3");
			Assert.Contains("gui: POS", hud);
			Assert.Contains("gui: 1/2", hud);
			Assert.Contains("gui: Player 2", hud);
			Assert.Equal("00:01:99", Object.FindObjectOfType<RaceUI_SplitScreen>().FormatTime(1.996f, true, 2));
		}
	}
}
