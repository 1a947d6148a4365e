// The engine's part: builds the scenes in code, runs frames and reads typed commands, one a line.
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var session = new Session(Settings(args));
			Console.WriteLine(session.Start());
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				string output = session.Command(line);
				if (output.Length > 0) Console.WriteLine(output);
			}
		}

		/// <summary>Options --data DIR, --account NAME, --principal ID, --log; the environment gives the same
		/// as WIIU_DATA, WIIU_ACCOUNT_NAME, WIIU_PRINCIPAL_ID.</summary>
		static Session.Options Settings(string[] args)
		{
			var o = new Session.Options { Data = Environment.GetEnvironmentVariable("WIIU_DATA") ?? "data" };
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--data": o.Data = args[++i]; break;
					case "--account": Environment.SetEnvironmentVariable("WIIU_ACCOUNT_NAME", args[++i]); break;
					case "--principal": Environment.SetEnvironmentVariable("WIIU_PRINCIPAL_ID", args[++i]); break;
					case "--log": o.Log = Console.Out; break;
					default: throw new ArgumentException("unknown option " + args[i]);
				}
			}
			return o;
		}
	}
}
