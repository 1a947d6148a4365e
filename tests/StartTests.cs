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
		}
	}
}
