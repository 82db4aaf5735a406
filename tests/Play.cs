// Test helper: starts the game through the host, as README's start does, and plays into a level.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static void Start()
	{
		Host.Start(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs"));
		Host.Wait(1);
	}

	// from the main menu through plane and level selection into level n (unlocked for the test)
	public static void Level(int n)
	{
		Start();
		for (int i = 0; i < n; i++)
			UIManager.levelUnlock[i] = 1;
		Host.Click("Start");
		Host.Wait(1);
		Host.Click("Next");
		Host.Wait(1.5f);
		if (n > 1)
		{
			Host.Click((n - 1).ToString());
			Host.Wait(0.5f);
		}
		Host.Click("Confirm");
		Host.Wait(2);
	}
}
