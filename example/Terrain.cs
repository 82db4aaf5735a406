// The host's part: the ground of the levels, built in code in place of Unity's scene and prefabs: a root with
// GeomorphicCycle that lays pieces ahead (the fixed ones, then random ones); each piece carries Collision with a
// thin trigger at its front edge, the markers of the enemies that ride on it, and moving scenery (Move, Rotate).
// Pieces: L land (tank, aiming battery), M land (spinning battery, tank, windmill), S sea (boat type 0, ship),
// K sea (boat type 3), C sea (carrier, type 5), H coast (tank, battery, boat type 0).
using System.Collections.Generic;
using UnityEngine;

public static class Terrain
{
	public const float Length = 60;
	static Transform start;
	static Dictionary<char, Transform> pieces;

	internal static void Prepare()
	{
		start = Make.PrefabT(Piece("Start", "Land"));
		pieces = new Dictionary<char, Transform>();
		foreach (char kind in "LMSKCH")
			pieces[kind] = Kind(kind);
	}

	// the scene's ground: two start pieces in view, then the fixed pieces, then random ones (none: the scroll stops)
	public static GeomorphicCycle Build(string fixedPieces, string randomPieces)
	{
		GameObject go = Make.Obj("Terrain", null);
		GeomorphicCycle cycle = go.AddComponent<GeomorphicCycle>();
		cycle.cycle1 = Cycles(fixedPieces);
		cycle.cycle2 = Cycles(randomPieces);
		for (int i = 0; i < 2; i++)
		{
			Transform piece = (Transform)Object.Instantiate(start);
			piece.parent = go.transform;
			piece.localPosition = new Vector3(0, 0, i * Length);
		}
		cycle.currentLength = Length;
		return cycle;
	}

	static Cycle[] Cycles(string kinds)
	{
		Cycle[] list = new Cycle[kinds.Length];
		for (int i = 0; i < list.Length; i++)
			list[i] = new Cycle { obj = pieces[kinds[i]], length = Length };
		return list;
	}

	// a piece reaches back by Length from its origin, its front edge; a thin trigger near there (layer 2, out of
	// the rays' way) lays the next piece before the view gets there, and removes this one once it has passed
	static GameObject Piece(string name, string ground)
	{
		GameObject go = Make.Obj(name, null);
		go.layer = 2;
		Make.Box(go, new Vector3(300, 4, 2), true).center = new Vector3(0, 0, -8);
		go.AddComponent<Collision>();
		Make.Render(Make.Obj(ground, go.transform, new Vector3(0, 0, -Length / 2)), new Material(ground));
		return go;
	}

	static Transform Kind(char kind)
	{
		GameObject go = Piece("Piece" + kind, "LMH".IndexOf(kind) >= 0 ? "Land" : "Sea");
		Transform t = go.transform;
		switch (kind)
		{
			case 'L':
				Enemies.Tank(t, new Vector3(-6, 0, -50), 1, false, g => Enemies.Gun<Flower10>(g, 3), new Vector3(0, 0, 8), new Vector3(6, 0, 16), new Vector3(6, 0, 30));
				Enemies.Tank(t, new Vector3(8, 0, -25), 2, true, g => Enemies.Gun<Flower02>(g, 3));
				break;
			case 'M':
				Enemies.Tank(t, new Vector3(0, 0, -40), 2, false, g => Enemies.Gun<Flower07>(g, 5));
				Enemies.Tank(t, new Vector3(8, 0, -15), 1, false, g => Enemies.Gun<Flower02>(g, 3), new Vector3(0, 0, 10), new Vector3(10, 0, 20));
				Make.Obj("Blades", Make.Obj("Windmill", t, new Vector3(-14, 0, -30)).transform, new Vector3(0, 6, 0)).AddComponent<Rotate>();
				break;
			case 'S':
				Enemies.Boat(t, new Vector3(-5, 0, -45), 0, new Vector3(0, 0, 10), new Vector3(-6, 0, 24));
				Make.Obj("Ship", t, new Vector3(14, 0, -30)).AddComponent<Move>().moveSpeed = 3;
				break;
			case 'K':
				Enemies.Boat(t, new Vector3(4, 0, -45), 3, new Vector3(0, 0, 12), new Vector3(6, 0, 24));
				break;
			case 'C':
				Enemies.Boat(t, new Vector3(0, 0, -40), 5, new Vector3(0, 0, 8), new Vector3(0, 0, 20));
				break;
			case 'H':
				Enemies.Tank(t, new Vector3(-8, 0, -50), 1, false, g => Enemies.Gun<Flower02>(g, 3), new Vector3(0, 0, 10), new Vector3(-4, 0, 24));
				Enemies.Tank(t, new Vector3(-12, 0, -30), 2, true, g => Enemies.Gun<Flower10>(g, 3));
				Enemies.Boat(t, new Vector3(10, 0, -40), 0, new Vector3(0, 0, 10), new Vector3(4, 0, 24));
				break;
		}
		return Make.PrefabT(go);
	}
}
