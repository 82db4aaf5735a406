// The host's part: the bosses of the levels, built in code in place of Unity's prefab files. Each prefab is
// placed (x, y kept, z ahead of the Control) so that its script's states are reached: the Control flies at
// y 80 along +z with the camera looking down, so screen up is world +z and the player flies 30 below the camera.
using System.Collections.Generic;
using UnityEngine;

public static class Bosses
{
	static Dictionary<int, Transform> built = new Dictionary<int, Transform>();
	static GameObject builtFor;
	static Transform root;
	static Material[] mats;

	// the boss prefab of level n (BossN where that class exists; Boss11 on levels 2 and 3), built once per start
	public static Transform Boss(int level)
	{
		if (!ReferenceEquals(builtFor, Prefabs.explosion))
		{
			built.Clear();
			builtFor = Prefabs.explosion;
		}
		int id = level == 2 || level == 3 ? 11 : level;
		Transform boss;
		if (!built.TryGetValue(id, out boss))
		{
			Engine.Build(() =>
			{
				GameObject go = Build(id);
				boss = go == null ? null : Make.PrefabT(go);
			});
			built[id] = boss;
		}
		return boss;
	}

	static GameObject Build(int id)
	{
		switch (id)
		{
			case 1: return Boss01();
			case 4: return Boss04();
			case 5: return Boss05();
			case 6: return Boss06();
			case 7: return Boss07();
			case 8: return Boss08();
			case 9: return Boss09();
			case 11: return Boss11();
		}
		return null;
	}

	// Boss01: a plane that keeps its place on screen; its body (child) is hit directly, its parent plays the moves
	static GameObject Boss01()
	{
		GameObject go = Root("Boss01", new Vector3(0, 40, 10), 0);
		Clips(go, "idle idle0 idle1", 3, 3, 4);
		GameObject body = Make.Obj("Boss01Body", go.transform);
		body.layer = 8;
		Boss01 boss = Body<Boss01>(body, 600, 3, new Vector3(16, 4, 10));
		boss.parent = go.transform;
		GameObject fire = Make.Obj("fire", body.transform, new Vector3(0, 0, -4));
		boss.fireParticle = Make.Emitter(fire, false, 20, 1.5f, new Vector3(0, 0, -20));
		boss.fireParticle.emit = false;
		fire.AddComponent<ParticleCollider>().Demage = 5;
		boss.flower = new FlowerAttribute[] { Gun(Make.Obj("gun", body.transform, new Vector3(0, 0, -3)), 7) };
		return go;
	}

	// Boss04: a ship that waits off the left edge (turned round, so its "left" is world +x) until the scroll
	// brings it to 0.6 of the screen, then slides in to x -10 and opens its four guns
	static GameObject Boss04()
	{
		GameObject go = Root("Boss04", new Vector3(-40, 0, 30), 180);
		Boss04 boss = Body<Boss04>(go, 1, 1, Vector3.zero);
		boss.obj = Parts(go.transform, "BOSS04_0", 200, new int[] { 2, 5, 6, 10 },
			new Vector3(-14, 0, -4), new Vector3(-14, 0, 4), new Vector3(-6, 0, -4), new Vector3(-6, 0, 4));
		boss.flower = Flowers(boss.obj);
		return go;
	}

	// Boss05: comes down to 0.75 of the screen rolling; four guns, then a ring cannon, then its hull
	static GameObject Boss05()
	{
		GameObject go = Root("Boss05", new Vector3(0, 20, 40), 0);
		Boss05 boss = Body<Boss05>(go, 400, 4, new Vector3(24, 4, 10));
		go.GetComponent<BoxCollider>().center = new Vector3(0, 0, -4);
		Transform ring = Make.Obj("rotationAxis", go.transform, new Vector3(0, 0, -4)).transform;
		boss.rotationAxis = new Transform[] { ring };
		boss.obj = Parts(go.transform, "BOSS05_0", 150, new int[] { 2, 10, 10, 2 },
			new Vector3(-12, 0, -2), new Vector3(-5, 0, -6), new Vector3(5, 0, -6), new Vector3(12, 0, -2));
		List<FlowerAttribute> flowers = new List<FlowerAttribute>(Flowers(boss.obj));
		flowers.Add(Gun(Make.Obj("cannon", ring), 7));
		boss.flower = flowers.ToArray();
		return go;
	}

	// Boss06: a plane hit as a whole from the start; flies in ("Boss06_01"), then loops "Boss06" and fires
	static GameObject Boss06()
	{
		GameObject go = Root("Boss06", new Vector3(0, 30, 12), 0);
		go.layer = 8;
		Boss06 boss = Body<Boss06>(go, 800, 2, new Vector3(16, 4, 10));
		boss.parent = go.transform;
		boss.anim = Clips(go, "Boss06_01 Boss06", 3, -4);
		boss.emitter = new ParticleEmitter[2];
		for (int i = 0; i < 2; i++)
			boss.emitter[i] = Make.Emitter(Make.Obj("engine" + i, go.transform, new Vector3(i * 8 - 4, 0, -5)), false, 15, 0.5f, new Vector3(0, 0, -10));
		boss.flower = new FlowerAttribute[] { Gun(Make.Obj("gun0", go.transform, new Vector3(0, 0, -4)), 4), Gun(Make.Obj("gun1", go.transform, new Vector3(0, 0, -2)), 8) };
		return go;
	}

	// Boss07: a long warship that the camera (lowered to 60) passes over; each group of parts opens when the
	// ship's centre has come down to 0.9, 0.7, 0.5, 0.3 and below 0 of the screen, so it lies rear to front
	static readonly string[] names07 = { "BOSS07_16", "BOSS07_15", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15", "16", "BOSS07_04", "BOSS07_03", "BOSS07_02" };
	static readonly int[] guns07 = { 9, 6, 2, 10, 5, 10, 2, 2, 8, 2, 10, 10, 2, 8, 2, 6, 6, 2, 7, 6 };
	static readonly float[] x07 = { -8, 8, -12, -6, 0, 6, 12, -12, -4, 4, 12, -12, -4, 4, 12, -8, 8, 0, -8, 8 };
	static readonly float[] z07 = { -17, -17, -6, -6, -6, -6, -6, 4, 4, 4, 4, 8, 8, 8, 8, 17, 17, 17, 35, 35 };

	static GameObject Boss07()
	{
		GameObject go = Root("Boss07", new Vector3(0, 10, 40), 0);
		Boss07 boss = Body<Boss07>(go, 1, 5, Vector3.zero);
		boss.obj = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			Vector3 pos = new Vector3(x07[i], 0, z07[i]);
			boss.obj[i] = i == 17 ? Turret(go.transform, "axi", pos, names07[i], 150, guns07[i]) : Part(go.transform, names07[i], pos, 80, guns07[i]);
		}
		boss.axi = boss.obj[17].transform.parent;
		boss.flower = Flowers(boss.obj);
		boss.anima = new Animation[4];
		int[] spinning = { 0, 1, 18, 19 };
		for (int i = 0; i < 4; i++)
			boss.anima[i] = Make.Anim(boss.obj[spinning[i]], "Rotate01", "Rotate02");
		boss.ep = Make.Points(go.transform, new Vector3(0, 0, -15), new Vector3(-6, 0, 5), new Vector3(6, 0, 20), new Vector3(0, 0, 35));
		return go;
	}

	// Boss08: a submarine that rises from below y -2 once the camera is lowered to 60; two spinning turrets,
	// a middle gun at 0.5 of the screen and two bow guns at 0.2
	static GameObject Boss08()
	{
		GameObject go = Root("Boss08", new Vector3(0, -20, 25), 0);
		Boss08 boss = Body<Boss08>(go, 1, 0, Vector3.zero);
		Transform t = go.transform;
		boss.obj = new GameObject[]
		{
			Turret(t, "axi0", new Vector3(-8, 0, -15), "BOSS08_05", 200, 2), Turret(t, "axi1", new Vector3(8, 0, -15), "BOSS08_04", 200, 2),
			Part(t, "BOSS08_01", new Vector3(0, 0, 8), 300, 7), Part(t, "BOSS08_03", new Vector3(-8, 0, 30), 200, 9), Part(t, "BOSS08_02", new Vector3(8, 0, 30), 200, 6)
		};
		boss.axi = new Transform[] { boss.obj[0].transform.parent, boss.obj[1].transform.parent };
		boss.flower = Flowers(boss.obj);
		boss.anima = new Animation[] { Make.Anim(boss.obj[3], "Rotate01", "Rotate02"), Make.Anim(boss.obj[4], "Rotate01", "Rotate02") };
		boss.ep = Make.Points(t, new Vector3(0, 0, -15), new Vector3(0, 0, 8), new Vector3(0, 0, 30));
		return go;
	}

	// Boss09: a carrier that overtakes the player from below and stops with its bow above the screen (1.4);
	// the Control then speeds up over it, and its turrets open at 1.3, 1.1 and 0.9 (parts 3 and 7 only fire)
	static readonly float[] x09 = { -8, 8, -8, 0, 8, -8, 8, 0, -8, 8 };
	static readonly float[] z09 = { -55, -55, -48, -48, -48, -35, -35, -35, -21, -21 };
	static readonly int[] guns09 = { 2, 2, 10, 7, 10, 10, 2, 6, 9, 9 };

	static GameObject Boss09()
	{
		GameObject go = Root("Boss09", new Vector3(0, 20, -40), 0);
		Boss09 boss = Body<Boss09>(go, 1, 6, Vector3.zero);
		boss.obj = new GameObject[10];
		boss.axi = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			bool hit = i != 3 && i != 7;
			boss.obj[i] = Turret(go.transform, "axi" + i, new Vector3(x09[i], 0, z09[i]), "BOSS09_" + i, hit ? 150 : 0, guns09[i]);
			boss.axi[i] = boss.obj[i].transform.parent;
		}
		boss.flower = Flowers(boss.obj);
		return go;
	}

	// Boss11: a fortress that stops the scroll at 0.4 of the screen; its core opens ("idle") for 3 s at a time
	static GameObject Boss11()
	{
		GameObject go = Root("Boss11", new Vector3(0, 20, 36), 0);
		Boss11 boss = Body<Boss11>(go, 1, 3, Vector3.zero);
		Clips(go, "idle idle0", 2, 2);
		boss.lightObj = Make.Obj("light", go.transform, new Vector3(0, 3, 0));
		GameObject core = Turret(go.transform, "axi", Vector3.zero, "BOSS11_06", 250, 7);
		boss.obj = new GameObject[] { core };
		boss.axi = new Transform[] { core.transform.parent };
		boss.explosionPos = core.transform;
		List<FlowerAttribute> flowers = new List<FlowerAttribute> { core.GetComponent<FlowerAttribute>() };
		int[] kinds = { 2, 10, 5, 6 };
		for (int i = 0; i < 4; i++)
			flowers.Add(Gun(Make.Obj("gun" + (i + 1), go.transform, new Vector3(i % 2 == 0 ? -8 : 8, 0, i < 2 ? -6 : 6)), kinds[i]));
		boss.flower = flowers.ToArray();
		return go;
	}

	// shared builders
	static GameObject Root(string name, Vector3 position, float yaw)
	{
		GameObject go = Make.Obj(name, null, position);
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		mats = Make.Mats(name);
		return go;
	}

	// the boss script with its hull renderer, materials, explosion and reward; a hull box only where it is hit
	static T Body<T>(GameObject go, int blood, int reward, Vector3 hull) where T : Boss
	{
		T boss = go.AddComponent<T>();
		root = go.transform;
		boss.maxBlood = blood;
		boss.mat = mats;
		boss.myRender = Make.Render(go, mats[0]);
		boss.explosion = Prefabs.explosion;
		boss.explosionPos = go.transform;
		boss.smoke = Prefabs.smoke;
		boss.reward = Prefabs.pickups[reward];
		boss.flower = new FlowerAttribute[0];
		if (hull != Vector3.zero)
			Make.Box(go, hull, true);
		return boss;
	}

	// clips named in a line with their lengths (a negative length loops)
	static Animation Clips(GameObject go, string names, params float[] lengths)
	{
		Animation anim = go.AddComponent<Animation>();
		string[] list = names.Split(' ');
		for (int i = 0; i < list.Length; i++)
			anim.AddClip(list[i], Mathf.Abs(lengths[i]), lengths[i] < 0, null);
		return anim;
	}

	// a part: a box that BoxCollision makes hit (layer 0 until the boss opens it) with its launcher; blood 0 is a
	// launcher that cannot be hit
	static GameObject Part(Transform parent, string name, Vector3 position, int blood, int gun)
	{
		GameObject go = Make.Obj(name, parent, position);
		FlowerAttribute flower = gun > 0 ? Gun(go, gun) : null;
		if (blood > 0)
		{
			Make.Box(go, new Vector3(8, 4, 8), true);
			BoxCollision part = go.AddComponent<BoxCollision>();
			part.messageObj = root;
			part.maxBlood = blood;
			part.mat = mats;
			part.myRender = Make.Render(go, mats[0]);
			part.flower = flower;
			part.explosion = Prefabs.explosion;
			part.smoke = Prefabs.smoke;
		}
		return go;
	}

	static GameObject[] Parts(Transform parent, string prefix, int blood, int[] guns, params Vector3[] positions)
	{
		GameObject[] parts = new GameObject[positions.Length];
		for (int i = 0; i < parts.Length; i++)
			parts[i] = Part(parent, prefix + (i + 1), positions[i], blood, guns[i]);
		return parts;
	}

	// a part on a turning axis, facing down the screen
	static GameObject Turret(Transform parent, string axis, Vector3 position, string name, int blood, int gun)
	{
		Transform axi = Make.Obj(axis, parent, position).transform;
		axi.rotation = Quaternion.Euler(0, 180, 0);
		return Part(axi, name, Vector3.zero, blood, gun);
	}

	static FlowerAttribute[] Flowers(GameObject[] parts)
	{
		FlowerAttribute[] list = new FlowerAttribute[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			list[i] = parts[i].GetComponent<FlowerAttribute>();
		return list;
	}

	// muzzles turned down the screen (world yaw 180) and spread by the given angles
	static Transform[] Muzzles(Transform parent, params float[] angles)
	{
		Transform[] list = new Transform[angles.Length];
		for (int i = 0; i < angles.Length; i++)
		{
			list[i] = Make.Obj("muzzle" + i, parent, new Vector3(angles[i] / 20, 0, 0)).transform;
			list[i].rotation = Quaternion.Euler(0, 180 + angles[i], 0);
		}
		return list;
	}

	// an enemy launcher of kind 2, 4-10 (Flower02, Flower04..Flower10), off until the boss opens it
	static FlowerAttribute Gun(GameObject go, int kind)
	{
		FlowerAttribute f;
		Transform t = go.transform;
		switch (kind)
		{
			case 2:
				f = Make.Off<Flower02>(go);
				f.num = 3;
				f.numTime = 0.2f;
				f.intervalTime = 1.5f;
				break;
			case 4:
				Flower04 fan = Make.Off<Flower04>(go);
				fan.parent = Make.Obj("fan", t).transform;
				fan.bulletPos = Muzzles(fan.parent, -20, 0, 20);
				fan.intervalTime = 2;
				f = fan;
				break;
			case 5:
				Flower05 row = Make.Off<Flower05>(go);
				row.shotTime = 0.1f;
				row.bullet2 = Prefabs.enemyBullets[0];
				row.intervalTime = 1.5f;
				f = row;
				break;
			case 6:
				Flower06 sweep = Make.Off<Flower06>(go);
				sweep.num = 6;
				sweep.numTime = 0.1f;
				sweep.invert = t.localPosition.x > 0;
				sweep.intervalTime = 2;
				f = sweep;
				break;
			case 7:
				f = Make.Off<Flower07>(go);
				f.intervalTime = 3;
				break;
			case 8:
				Flower08 pair = Make.Off<Flower08>(go);
				pair.bulletPos = Muzzles(t, -30, -15, 0);
				pair.bulletPos1 = Muzzles(t, 30, 15, 0);
				pair.intervalTime = 0.3f;
				f = pair;
				break;
			case 9:
				f = Make.Off<Flower09>(go);
				f.bulletPos = Muzzles(t, -40, -20, 0, 20, 40);
				f.intervalTime = 0.2f;
				break;
			default:
				f = Make.Off<Flower10>(go);
				f.num = 3;
				f.numTime = 0.3f;
				f.intervalTime = 2;
				break;
		}
		f.bullet = Prefabs.enemyBullets[kind % 2];
		if (f.bulletPos == null)
			f.bulletPos = kind == 2 ? Muzzles(t, -10, 10) : Muzzles(t, 0);
		return f;
	}
}
