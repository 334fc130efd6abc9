// The start: builds "Main" with the saves of earlier runs and reads typed commands, one a line, until
// quit or the game quits; when input ends it quits as `quit` does, so the saves are written.
using System;
using System.IO;

public static class Program
{
	public static void Main()
	{
		Host.Start("Main", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "strategy-game", "prefs.txt"));
		string line;
		while (!UnityEngine.Engine.Quitted && (line = Console.ReadLine()) != null && Host.Run(line)) { }
		if (!UnityEngine.Engine.Quitted) Host.Run("quit");
	}
}
