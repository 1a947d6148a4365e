using System;
using System.IO;
using Host;

namespace Tests
{
	/// <summary>Starts the host on a fresh data folder and plays typed commands, as a person at the host would.</summary>
	public class Play
	{
		public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		public Session Session;
		public string Screen;

		public Play() { Restart(); }

		/// <summary>A new start of the program with the same data folder.</summary>
		public Play Restart()
		{
			Session = new Session(new Session.Options { Data = Data });
			Screen = Session.Start();
			return this;
		}

		/// <summary>Runs the commands, one a line, and keeps what the last `show` printed.</summary>
		public string Do(params string[] commands)
		{
			foreach (string c in commands) Screen = Session.Command(c);
			return Session.Show();
		}
	}
}
