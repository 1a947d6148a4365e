using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void TitleOpensTheMainMenuAndTheSaveIsLoadedOnTheNextStart()
		{
			var play = new Play();
			Assert.Contains("[Main Screen]", play.Screen);
			string menu = play.Do("A");
			Assert.Contains("[Main ModeSelect]", menu);
			Assert.DoesNotContain("[Main Screen]", menu);
			string save = Path.Combine(play.Data, "savegame.bin");
			Assert.True(File.Exists(save));

			GameMaster.Instance.SetVolume(0.25f);
			GameMaster.Instance.SaveData();
			play.Restart().Do("A");
			Assert.Equal(0.25f, GameMaster.Instance.musicVolume);
		}
	}
}
