// The start: builds the start scene and reads typed commands, one a line, until their end or "quit".
// GAME_PREFS names the saved-progress file (default: game.prefs in the working folder).
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Host.Start(Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game.prefs");
		Host.Wait(0.5f);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "quit")
				break;
			if (line.Length > 0)
			{
				Console.WriteLine("> " + line);
				Host.Command(line);
			}
		}
	}
}
