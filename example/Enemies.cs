// The host's part: what the levels GameScene01..09 fight, built in code in place of Unity's prefabs: waves of
// planes that NpcCreate (timed) or NpcCreate1 (repeating) send, each plane a CreatePlane with a path and a
// launcher; the tanks, batteries and boats whose markers ride on the terrain pieces (Terrain.cs); the boss.
// Enemy kinds (UIManager.enemyNum): 0 fighter, 1 bomber, 2 tank, 3 battery, 4 boat, 5 carrier.
using System;
using UnityEngine;

public static class Enemies
{
	// a level: timed or repeating waves (digits index waves), its fixed and random terrain pieces (Terrain.cs)
	class Plan
	{
		public bool repeat;
		public string waves, waves1, fixedPieces, randomPieces;

		public Plan(bool repeat, string waves, string waves1, string fixedPieces, string randomPieces)
		{
			this.repeat = repeat;
			this.waves = waves;
			this.waves1 = waves1;
			this.fixedPieces = fixedPieces;
			this.randomPieces = randomPieces;
		}
	}

	static readonly Plan[] plans =
	{
		new Plan(false, "01", "4", "LML", "LM"),
		new Plan(true, "07", "4", "SS", "SK"),
		new Plan(false, "12", "5", "MLM", "LM"),
		new Plan(true, "30", "6", "HH", "HLS"),
		new Plan(false, "23", "45", "SC", "CS"),
		new Plan(true, "17", "5", "LML", "ML"),
		new Plan(false, "023", "6", "KS", "KSC"),
		new Plan(true, "37", "46", "HC", "HK"),
		new Plan(false, "0123", "56", "MS", ""),
	};

	static object builtFor;
	static Transform fighter;
	static Transform[] waves;
	static Transform tank, battery;
	static Transform[] boats;

	// the fighter (kind 0): a player bullet's ray hits its box
	public static Transform plane
	{
		get
		{
			Prepare();
			return fighter;
		}
	}

	public static void Build(int level, Transform control)
	{
		Prepare();
		Plan plan = plans[(level - 1) % plans.Length];
		Terrain.Build(plan.fixedPieces, plan.randomPieces);
		NpcCreate create = Make.Obj("NpcCreate", control).AddComponent<NpcCreate>();
		create.boss = Bosses.Boss(level);
		create.bossTime = 90 + level * 5;
		create.planeList = create.planeList1 = new Transform[0];
		create.time = create.time1 = new float[0];
		if (plan.repeat)
		{
			NpcCreate1 again = Make.Obj("NpcCreate1", control).AddComponent<NpcCreate1>();
			again.planeList = Waves(plan.waves);
			again.planeList1 = Waves(plan.waves1);
		}
		else
		{
			create.planeList = Waves(plan.waves);
			create.time = Times(2, 6, 16);
			create.planeList1 = Waves(plan.waves1);
			create.time1 = Times(10, 12, 8);
		}
	}

	static Transform[] Waves(string digits)
	{
		Transform[] list = new Transform[digits.Length];
		for (int i = 0; i < list.Length; i++)
			list[i] = waves[digits[i] - '0'];
		return list;
	}

	static float[] Times(float first, float gap, int count)
	{
		float[] times = new float[count];
		for (int i = 0; i < count; i++)
			times[i] = i == 0 ? first : gap;
		return times;
	}

	// the prefabs, made once for each start (they hold that start's bullets, explosion and reward)
	static void Prepare()
	{
		if (ReferenceEquals(builtFor, Prefabs.reward))
			return;
		builtFor = Prefabs.reward;
		GameObject[] bullets = Prefabs.enemyBullets;
		fighter = Craft("NpcPlane01", 0, 10, new Vector3(4, 2, 4), bullets[0], new Vector3(0, 0, 2));
		Transform bomber = Craft("NpcPlane02", 1, 40, new Vector3(8, 2, 6), bullets[1], new Vector3(-2.5f, 0, 1), new Vector3(2.5f, 0, 1));
		Vector3 left = new Vector3(-5, 0, 0), right = new Vector3(5, 0, 0);
		waves = new Transform[]
		{
			Wave("Line", fighter, 0.3f, go => Make.Off<Path01>(go).moveSpeed = 6, go => Gun<Flower02>(go, 3), new Vector3(-6, 0, 0), Vector3.zero, new Vector3(6, 0, 0)),
			Wave("Turn", fighter, 0.7f, go => Make.Off<Path02>(go).moveSpeed = 8, go => Gun<Flower09>(go, 2.5f), left, left, left),
			Wave("Loop", fighter, 0.8f, Loop, Loop8, right, right, right),
			Wave("Roll", fighter, 1f, Roll, go => Gun<Flower10>(go, 3), Vector3.zero, Vector3.zero),
			Wave("Hover", bomber, 0, Hover, go => Fan6(go), Vector3.zero),
			Wave("SideL", bomber, 0, go => Make.Off<Path06>(go).right = false, go => Fan6(go), new Vector3(-16, 0, -13)),
			Wave("SideR", bomber, 0, go => Make.Off<Path06>(go).right = true, go => Fan4(go), new Vector3(16, 0, -13)),
			Wave("Pair", fighter, 0, go => Make.Off<Path01>(go).rotateSpeed = 0, go => Twin5(go), new Vector3(-3, 0, 0), new Vector3(3, 0, 0)),
		};

		tank = Unit<NpcTank>("NpcTank", 2, 30, new Vector3(4, 3, 5)).transform;
		battery = Unit<NpcBattery>("NpcBattery", 3, 40, new Vector3(4, 4, 4)).transform;

		NpcBoat gunboat = Boat("Gunboat", 0, 4, 2);
		NpcBoat gunship = Boat("Gunship", 3, 4, 3);
		gunship.axi = new Transform[] { Make.Obj("radar", gunship.attackObj[1].transform).transform, Make.Obj("turret", gunship.attackObj[2].transform).transform };
		Twin5(gunship.attackObj[0]).bulletPos = gunship.boatCollision[0].bulletPos;
		Gun<Flower02>(gunship.attackObj[2], 3).bulletPos = Make.Points(gunship.axi[1], new Vector3(0, 0, 3));
		NpcBoat carrier = Boat("Carrier", 5, 5, 4);
		carrier.anima = new Animation[] { Make.Anim(carrier.attackObj[0], "Rotate01"), Make.Anim(carrier.attackObj[1], "Rotate02") };
		carrier.axi = new Transform[] { Make.Obj("turretA", carrier.attackObj[2].transform).transform, Make.Obj("turretB", carrier.attackObj[3].transform).transform };
		Fan4(carrier.attackObj[0]);
		Gun<Flower02>(carrier.attackObj[1], 3).bulletPos = carrier.boatCollision[1].bulletPos;
		Fan6(carrier.attackObj[2]).bulletPos = Make.Points(carrier.axi[0], new Vector3(0, 0, 3));
		Gun<Flower07>(carrier.attackObj[3], 5).bulletPos = Make.Points(carrier.axi[1], new Vector3(0, 0, 3));
		foreach (NpcBoat b in new NpcBoat[] { gunship, carrier })
			foreach (GameObject part in b.attackObj)
				foreach (FlowerAttribute f in part.GetComponents<FlowerAttribute>())
					f.enabled = true;
		boats = new Transform[] { Make.PrefabT(gunboat.gameObject), Make.PrefabT(gunship.gameObject), Make.PrefabT(carrier.gameObject) };
		Terrain.Prepare();
	}

	// an enemy plane: layer 8 and a trigger box (bullets' rays hit it, it rams the player), its shadow below
	static Transform Craft(string name, int id, int blood, Vector3 size, GameObject bullet, params Vector3[] guns)
	{
		GameObject go = Make.Target(name, null, Vector3.zero, size);
		go.tag = "NpcPlaneTag";
		NpcPlane01 npc = go.AddComponent<NpcPlane01>();
		npc.id = id;
		npc.maxBlood = blood;
		npc.mat = Make.Mats(name);
		npc.myRender = Make.Render(Make.Obj("body", go.transform), npc.mat[0]);
		npc.shadow = Make.Obj("shadow", go.transform, new Vector3(0, -20, 0)).transform;
		npc.bulletPos = Make.Points(go.transform, guns);
		npc.axi = new Transform[guns.Length];
		for (int i = 0; i < guns.Length; i++)
			npc.axi[i] = Make.Obj("axi" + i, go.transform, guns[i] - Vector3.forward).transform;
		npc.bullet = bullet;
		npc.explosion = Prefabs.explosion;
		npc.reward = Prefabs.reward;
		return Make.PrefabT(go);
	}

	// a group: each child makes its plane after createTime, then flies its path (off until then) and fires
	static Transform Wave(string name, Transform craft, float gap, Action<GameObject> path, Action<GameObject> gun, params Vector3[] at)
	{
		GameObject root = Make.Obj(name, null, new Vector3(0, -30, 25));
		for (int i = 0; i < at.Length; i++)
		{
			GameObject go = Make.Obj(name + i, root.transform, at[i]);
			go.transform.localRotation = Quaternion.Euler(0, 180, 0);
			CreatePlane create = go.AddComponent<CreatePlane>();
			create.planePrefab = craft;
			create.createTime = gap * i;
			path(go);
			gun(go);
		}
		return Make.PrefabT(root);
	}

	static void Loop(GameObject go)
	{
		Path03 path = Make.Off<Path03>(go);
		path.moveSpeed = 12;
		path.rotateTime = 1.5f;
	}

	static void Roll(GameObject go)
	{
		Path04 path = Make.Off<Path04>(go);
		path.moveSpeed = 10;
		path.rotateTime = 1.5f;
	}

	static void Hover(GameObject go)
	{
		Path05 path = Make.Off<Path05>(go);
		path.moveSpeed = 12;
		path.waitTime = 1.2f;
	}

	// a launcher, off until its plane or ground unit turns it on
	internal static T Gun<T>(GameObject go, float interval) where T : FlowerAttribute
	{
		T f = Make.Off<T>(go);
		f.intervalTime = interval;
		f.shootTime = 0.5f;
		f.bullet = Prefabs.enemyBullets[0];
		return f;
	}

	static void Loop8(GameObject go)
	{
		Gun<Flower08>(go, 3).bulletPos1 = Make.Points(go.transform, new Vector3(0, 0, 2));
	}

	static Flower05 Twin5(GameObject go)
	{
		Flower05 f = Gun<Flower05>(go, 3);
		f.num = 2;
		f.numTime = 0.3f;
		f.shotTime = 0.1f;
		f.bullet2 = Prefabs.enemyBullets[1];
		return f;
	}

	static Flower06 Fan6(GameObject go)
	{
		Flower06 f = Gun<Flower06>(go, 4);
		f.num = 3;
		f.numTime = 0.15f;
		return f;
	}

	// three muzzles on a fan that Flower04 turns toward the player
	static Flower04 Fan4(GameObject go)
	{
		Flower04 f = Gun<Flower04>(go, 3);
		f.parent = Make.Obj("fan", go.transform).transform;
		for (int i = -1; i <= 1; i++)
			Make.Obj("muzzle", f.parent).transform.localRotation = Quaternion.Euler(0, i * 20, 0);
		return f;
	}

	// a tank or battery: layer 8 with its box, a turret (gunAxis) holding the muzzle
	static T Unit<T>(string name, int id, int blood, Vector3 size) where T : Npc
	{
		GameObject go = Make.Target(name, null, Vector3.zero, size);
		T npc = go.AddComponent<T>();
		npc.id = id;
		npc.maxBlood = blood;
		npc.mat = Make.Mats(name);
		npc.gunAxis = Make.Obj("gun", go.transform, new Vector3(0, 1.5f, 0)).transform;
		npc.myRender = Make.Render(npc.gunAxis.gameObject, npc.mat[0]);
		npc.bulletPos = Make.Points(npc.gunAxis, new Vector3(0, 0, 3));
		npc.explosion = Prefabs.explosion;
		npc.smoke = Prefabs.smoke;
		npc.reward = Prefabs.reward;
		Make.Prefab(go);
		return npc;
	}

	// a boat: its own box on layer 2 (for TriggerExit only), and parts on layer 8 that each take damage
	static NpcBoat Boat(string name, int type, int id, int parts)
	{
		GameObject go = Make.Obj(name, null);
		go.layer = 2;
		Make.Box(go, new Vector3(8, 4, 24), true);
		NpcBoat boat = go.AddComponent<NpcBoat>();
		boat.type = type;
		boat.id = id;
		boat.reward = Prefabs.reward;
		boat.axi = new Transform[0];
		boat.anima = new Animation[0];
		boat.attackObj = new GameObject[parts];
		boat.boatCollision = new BoatCollision[parts];
		for (int i = 0; i < parts; i++)
		{
			GameObject part = Make.Target("part" + i, go.transform, new Vector3(i % 2 * 4 - 2, 1, 8 - i * 5), new Vector3(4, 3, 4));
			BoatCollision c = part.AddComponent<BoatCollision>();
			c.maxBlood = 20;
			c.mat = Make.Mats(name + i);
			c.myRender = Make.Render(part, c.mat[0]);
			c.explosion = Prefabs.explosion;
			c.smoking = Prefabs.smoke;
			c.bulletPos = Make.Points(part.transform, new Vector3(0, 1, 2.5f));
			boat.attackObj[i] = part;
			boat.boatCollision[i] = c;
		}
		return boat;
	}

	// a CreateTank marker on a piece, asleep until the TriggerEnter volume reaches it: a tank (type 1) that
	// drives through the points, or a battery (type 2) that aims (look) or spins
	internal static void Tank(Transform piece, Vector3 at, int type, bool look, Func<GameObject, FlowerAttribute> gun, params Vector3[] path)
	{
		GameObject go = Marker(type == 1 ? "CreateTank" : "CreateBattery", piece, at);
		CreateTank create = Make.Off<CreateTank>(go);
		create.createType = type;
		create.prefab = type == 1 ? tank : battery;
		create.moveSpeed = 4;
		create.screenPos = 0.9f;
		create.isLookPC = look;
		create.flower = gun(Make.Obj("gun", go.transform));
		create.movePos = Make.Points(go.transform, path);
	}

	// a CreateBoat marker: type 0 (two launchers handed to its parts), 3 or 5 (armed parts)
	internal static void Boat(Transform piece, Vector3 at, int type, params Vector3[] path)
	{
		GameObject go = Marker("CreateBoat", piece, at);
		CreateBoat create = Make.Off<CreateBoat>(go);
		create.prefab = boats[type == 0 ? 0 : type == 3 ? 1 : 2];
		create.moveSpeed = 3;
		create.screenPos = 0.9f;
		create.flower = type != 0 ? new FlowerAttribute[0] : new FlowerAttribute[]
		{
			Gun<Flower02>(Make.Obj("gun0", go.transform), 3), Gun<Flower10>(Make.Obj("gun1", go.transform), 3)
		};
		create.movePos = Make.Points(go.transform, path);
	}

	// facing down the screen: its points are given with +z toward the player
	static GameObject Marker(string name, Transform piece, Vector3 at)
	{
		GameObject go = Make.Obj(name, piece, at);
		go.transform.localRotation = Quaternion.Euler(0, 180, 0);
		go.layer = 2;
		Make.Box(go, new Vector3(2, 2, 2), true);
		return go;
	}
}
