using System.IO;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void TitleOpensTheMainMenuAndTheSaveIsWritten()
		{
			var play = new Play();
			Assert.Contains("[Main Screen]", play.Screen);
			string menu = play.Do("A");
			Assert.Contains("[Main ModeSelect]", menu);
			Assert.DoesNotContain("[Main Screen]", menu);
			string save = Path.Combine(play.Data, "savegame.bin");
			Assert.True(File.Exists(save));

			// A save erased before the title's A is made anew: the progress held in memory goes too.
			GameMaster.Instance.circuitPoints[0] = 25;
			GameMaster.Instance.saveCarMaxSpeed = 3;
			GameMaster.Instance.SaveData();
			play.Restart();
			Assert.Equal(25, GameMaster.Instance.circuitPoints[0]);
			File.Delete(save);
			play.Do("A");
			play.Restart();
			Assert.Equal(0, GameMaster.Instance.circuitPoints[0]);
			Assert.Equal(1, GameMaster.Instance.saveCarMaxSpeed);
		}
	}
}
