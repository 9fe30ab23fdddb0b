using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the host's part for the engine stand-in. It makes the boot object and runs
/// frames; the stand-in prints the log. The first argument is the number of frames to run.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		int frames = 300;
		if (args.Length > 0 && !int.TryParse(args[0], out frames))
		{
			Console.Error.WriteLine("usage: player [frames]");
			return 2;
		}
		Host.PersistentRoot = Path.Combine(Path.GetTempPath(), "player-data");
		Boot.CreateSystemObject();
		for (int i = 0; i < frames && !Host.QuitRequested; i++) Host.Step(1);
		return 0;
	}
}
