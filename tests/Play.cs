// Test helper: starts the game through the host, as README's start does, and plays into a level.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static void Start()
	{
		string path = Path.Combine(Path.GetTempPath(), "game-test.prefs");
		// a fresh prefs file per run, so no earlier test's save carries over
		File.Delete(path);
		Host.Start(path);
		Host.Wait(1);
	}

	// from the main menu through plane and level selection into level n (unlocked for the test)
	public static void Level(int n, int difficulty = 1)
	{
		Start();
		UIManager.gameFacilityValue = difficulty;
		// levels 1 to n (indices 0 to n - 1) are unlocked before the menu is shown
		for (int i = 0; i < n; i++)
			UIManager.levelUnlock[i] = 1;
		Host.Click("Start");
		Host.Wait(1);
		Host.Click("Next");
		Host.Wait(1.5f);
		// level 1 needs no click, and level n is picked by the button named n - 1
		if (n > 1)
		{
			Host.Click((n - 1).ToString());
			Host.Wait(0.5f);
		}
		Host.Click("Confirm");
		Host.Wait(2);
	}

	// a level with no spawners left: only what the test puts there
	public static void QuietLevel(int n, int difficulty = 1)
	{
		Level(n, difficulty);
		// the spawners go first, so none refills the parents cleared below
		foreach (GameObject go in Engine.Live())
			if (go.GetComponent<NpcCreate>() || go.GetComponent<NpcCreate1>() || go.GetComponent<CreateTank>() || go.GetComponent<CreateBoat>())
				UnityEngine.Object.Destroy(go);
		foreach (Transform parent in new Transform[] { UIManager.UIManagerScript.npcPlanes, UIManager.UIManagerScript.npcTanks })
			for (int i = 0; i < parent.childCount; i++)
				UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
		// Destroy takes effect at the end of the frame, and this wait lets it happen
		Host.Wait(0.1f);
	}

	// an enemy plane as CreatePlane makes it: under a holder with its path, at a place relative to the player
	public static NpcPlane01 Plane(Vector3 offset)
	{
		GameObject holder = new GameObject("Holder");
		holder.transform.position = PCManager.PCManagerScript.pcObj.position + offset;
		Path01 path = holder.AddComponent<Path01>();
		// the path is off with zero speeds so the plane stays where it was placed
		path.enabled = false;
		path.moveSpeed = 0;
		path.rotateSpeed = 0;
		holder.AddComponent<CreatePlane>().planePrefab = Enemies.plane;
		// this wait gives CreatePlane time to make the plane as the holder's first child
		Host.Wait(0.1f);
		return holder.transform.GetChild(0).GetComponent<NpcPlane01>();
	}
}
