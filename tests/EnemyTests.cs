using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	// NpcCreate sends its timed waves; CreatePlane puts each plane under the PlaneTag parent with its path and its
	// launcher (armed with the plane's bullet and muzzles); the plane flies, dies for +20 and its kind's count, and
	// ramming the player costs blood
	[Fact]
	public void PlanesSpawnFlyDieAndRam()
	{
		Play.Level(1);
		// Layer 8 selects a living plane; dead planes move to layer 0.
		NpcPlane01 plane = Until(() => Live<NpcPlane01>().FirstOrDefault(p => p.gameObject.layer == 8), 5);
		Transform holder = plane.transform.parent;
		Assert.Same(UIManager.UIManagerScript.npcPlanes, holder.parent);
		Assert.True(plane.path.enabled && plane.flower.enabled);
		Assert.Same(plane.bullet, plane.flower.bullet);
		Assert.Same(plane.bulletPos, plane.flower.bulletPos);
		Transform control = UIManager.UIManagerScript.control;
		// Positions are measured from Control because the view scrolls. A change of more than 2
		// units therefore shows the plane's own flight.
		Vector3 at = plane.transform.position - control.position;
		Host.Wait(0.5f);
		Assert.True(Vector3.Distance(at, plane.transform.position - control.position) > 2);

		int score = UIManager.score, kills = UIManager.enemyNum[0];
		plane.SendMessage("ApplyDamage", 100);
		Assert.Equal(score + 20, UIManager.score);
		Assert.Equal(kills + 1, UIManager.enemyNum[0]);
		// On death the plane's holder is detached from npcPlanes.
		Assert.True(holder.parent == null);

		NpcPlane01 other = Until(() => Live<NpcPlane01>().FirstOrDefault(p => p.gameObject.layer == 8), 6);
		int blood = PCManager.blood;
		// The holder is moved onto the player's plane so that the plane rams it on the next frame.
		other.transform.parent.position = PCManager.PCManagerScript.pcObj.position;
		Host.Wait(Engine.FrameTime);
		Assert.True(PCManager.blood <= blood - 5);
		Assert.True(other.maxBlood <= 5);
	}

	// NpcCreate1 sends a wave of its first list every 4 s and one of its second list every 8 s
	[Fact]
	public void RepeatingWavesKeepComing()
	{
		Play.Level(2);
		Transform create = Live<NpcCreate1>().Single().transform;
		Host.Wait(1);
		Assert.True(UIManager.UIManagerScript.npcPlanes.childCount > 0);
		// Children not named Hover... are waves from the first list, and Hover... children are
		// from the second. In 8.5 s, a 4 s period adds at least 2 and an 8 s period at least 1.
		int first = Groups(create, "Hover", false);
		Host.Wait(8.5f);
		Assert.True(Groups(create, "Hover", false) >= first + 2);
		Assert.True(Groups(create, "Hover", true) >= 1);
	}

	// markers make a tank, a battery and a boat when they come on screen; a tank killed gives +10; a boat dies
	// (+30) only when all its parts are down
	[Fact]
	public void GroundAndSeaEnemiesComeOnScreenAndDie()
	{
		Play.Level(4);
		// Planes are removed so that only the ground and sea units change the score.
		NoPlanes();
		NpcTank tank = Until(() => Live<NpcTank>().FirstOrDefault(), 12);
		Assert.Same(UIManager.UIManagerScript.npcTanks, tank.transform.parent);
		// The tank marker waits until it is below 0.9 of the screen height.
		Assert.True(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(tank.transform.position).y < Screen.height * 0.9f);
		Vector3 at = tank.transform.position;
		NpcBattery battery = Until(() => Live<NpcBattery>().FirstOrDefault(), 8);
		Assert.True(battery.isLookPC);
		NpcBoat boat = Until(() => Live<NpcBoat>().FirstOrDefault(), 8);
		Assert.NotEqual(at, tank.transform.position);

		int score = UIManager.score, tanks = UIManager.enemyNum[2], boats = UIManager.enemyNum[4];
		tank.SendMessage("ApplyDamage", 100);
		Assert.Equal(score + 10, UIManager.score);
		Assert.Equal(tanks + 1, UIManager.enemyNum[2]);
		// A boat part gives nothing on its own. The second part kills the boat, adding 30 to the
		// tank's 10 for a total of +40.
		boat.attackObj[0].SendMessage("ApplyDamage", 100);
		Host.Wait(0.2f);
		Assert.Equal(score + 10, UIManager.score);
		boat.attackObj[1].SendMessage("ApplyDamage", 100);
		Host.Wait(0.2f);
		Assert.Equal(score + 40, UIManager.score);
		Assert.Equal(boats + 1, UIManager.enemyNum[4]);
	}

	// a launcher's particles that reach the player's box cost blood; at blood 0 a life is lost and the plane
	// is born again; with no life left the game is lost
	[Fact]
	public void EnemyFireCostsBloodThenLives()
	{
		Play.QuietLevel(1);
		Transform first = PCManager.PCManagerScript.pcObj;
		GameObject go = Make.Obj("Gun", UIManager.UIManagerScript.control);
		go.transform.position = first.position + new Vector3(0, 0, 6);
		go.transform.rotation = Quaternion.Euler(0, 180, 0);
		Flower02 gun = go.AddComponent<Flower02>();
		gun.bullet = Prefabs.enemyBullets[0];
		gun.bulletPos = new Transform[] { go.transform };
		gun.intervalTime = 0.5f;
		Host.Wait(1);
		// In 1 s the gun fires about twice at 0.5 s intervals. The range allows one to three hits
		// of about 5 blood each.
		Assert.InRange(PCManager.blood, 85, 95);

		PCManager.life = 2;
		// With blood at 1, the next hit takes a life.
		PCManager.blood = 1;
		Assert.True(Until(() => PCManager.life == 1, 3));
		gun.enabled = false;
		Host.Wait(0.2f);
		// The old plane is destroyed and a new one is made with full blood.
		Assert.True(first == null && PCManager.PCManagerScript.pcObj != null);
		Assert.Equal(100, PCManager.blood);

		// Blood 0 with one life left: the next hit loses the last life, and GameFail follows about
		// 4 s later.
		PCManager.blood = 0;
		gun.enabled = true;
		Assert.True(Until(() => PCManager.life == 0, 3));
		Host.Wait(4.5f);
		Assert.Equal(UIManager.UISTATE.GameFail, UIManager.UIManagerScript.uiState);
	}

	// the camera scrolls; pieces are laid beyond the view and removed once passed; with no random pieces
	// the scroll stops when the fixed ones run out; Rotate and Move move scenery; a shot-down plane that falls
	// is destroyed by the ground
	[Fact]
	public void GroundScrollsAndStopsAndPlanesCrash()
	{
		Play.Level(9);
		Transform control = UIManager.UIManagerScript.control, terrain = Live<GeomorphicCycle>().Single().transform;
		Transform start = terrain.GetChild(0);
		float z = control.position.z, passed = start.position.z;
		for (int i = 0; i < 450 && start != null; i++)
		{
			Host.Wait(Engine.FrameTime);
			// Pieces are always laid more than 46 units ahead of Control.
			Assert.True(Children(terrain).Max(t => t.position.z) > control.position.z + 46);
		}
		// The start piece is removed once Control is 46 units past it.
		Assert.True(start == null && control.position.z - 46 > passed && control.position.z > z + 40);
		Assert.Contains(Children(terrain), t => t.name == "PieceM(Clone)");
		// Level 9 has no random pieces, so the scroll stops when the fixed pieces run out.
		Assert.True(Until(() => UIManager.UIManagerScript.controlScript.moveSpeed == 0, 15));
		z = control.position.z;
		Transform blades = Live<Rotate>().Single().transform, ship = Live<Move>().Single().transform;
		Vector3 turn = blades.up;
		Vector3 sail = ship.position;
		Host.Wait(0.5f);
		Assert.True(Vector3.Angle(turn, blades.up) > 10 && ship.position.z > sail.z + 1);

		NpcPlane01 faller = null;
		// Keeps killing planes until one is still alive 0.2 s later. That plane falls rather than
		// vanishing at once.
		for (int i = 0; i < 20 && faller == null; i++)
		{
			NpcPlane01 plane = Until(() => Live<NpcPlane01>().FirstOrDefault(p => p.gameObject.layer == 8), 8);
			plane.SendMessage("ApplyDamage", 100);
			Host.Wait(0.2f);
			if (plane)
				faller = plane;
		}
		float y = faller.transform.position.y;
		for (int i = 0; i < 300 && faller; i++)
		{
			y = faller.transform.position.y;
			Host.Wait(Engine.FrameTime);
		}
		// The faller was last seen below a height of 20, then destroyed by the ground.
		Assert.True(faller == null && y < 20);
		// The scroll has stopped, so Control stays where it was.
		Assert.Equal(z, control.position.z, 1);
	}

	// the cycle lays its fixed pieces in order, then random ones, each a piece's length further
	[Fact]
	public void FixedPiecesComeFirstThenRandomOnes()
	{
		Play.Level(1);
		GeomorphicCycle cycle = Live<GeomorphicCycle>().Single();
		for (int i = 0; i < 6; i++)
			cycle.SendMessage("TriggerEnter");
		List<Transform> laid = Children(cycle.transform).Where(t => t.name != "Start(Clone)").OrderBy(t => t.localPosition.z).ToList();
		Assert.True(laid.Count >= 6);
		for (int i = 0; i < laid.Count; i++)
		{
			// Piece i lies at (i + 2) lengths; for example, i = 0 is at 2 * Terrain.Length.
			Assert.Equal((i + 2) * Terrain.Length, laid[i].localPosition.z, 1);
			// The first three pieces are fixed as L, M, L; after them either kind may come.
			Assert.Contains(laid[i].name, i < 3 ? new string[] { "LML"[i] == 'L' ? "PieceL(Clone)" : "PieceM(Clone)" } : new string[] { "PieceL(Clone)", "PieceM(Clone)" });
		}
	}

	// a marker sleeps until the TriggerEnter volume reaches it, then makes its unit once on screen and goes
	[Fact]
	public void MarkerSleepsUntilTheViewReachesIt()
	{
		Play.Level(1);
		Transform control = UIManager.UIManagerScript.control;
		CreateTank marker = Until(() => Live<CreateTank>().OrderBy(m => m.transform.position.z).FirstOrDefault(), 6);
		Assert.False(marker.enabled);
		// The marker is still asleep while more than 43 units ahead of Control. It wakes between
		// 40 and 43.
		Assert.True(marker.transform.position.z - control.position.z > 43);
		Assert.True(Until(() => marker.enabled, 10));
		Assert.InRange(marker.transform.position.z - control.position.z, 40, 43);
		// Waking makes no unit; the unit is made only once the marker goes.
		Assert.Empty(Live<Npc>());
		Assert.True(Until(() => marker == null, 2));
		Assert.Single(Live<Npc>());
	}

	// a hit flashes the plane and wounds it; once dead, further hits count nothing
	[Fact]
	public void HitPlaneFlashesAndCountsOnce()
	{
		Play.QuietLevel(1);
		NpcPlane01 plane = Play.Plane(new Vector3(9, 0, 8));
		plane.SendMessage("ApplyDamage", 3);
		Assert.Same(plane.mat[1], plane.myRender[0].material);
		Host.Wait(0.2f);
		Assert.Same(plane.mat[0], plane.myRender[0].material);
		// Damage sent straight to ApplyDamage is not reduced by difficulty, so 10 - 3 = 7.
		Assert.Equal(7, plane.maxBlood);
		int score = UIManager.score;
		plane.SendMessage("ApplyDamage", 10);
		plane.SendMessage("ApplyDamage", 10);
		// The second 10 lands after death and adds nothing: still +20 and one kill.
		Assert.Equal(score + 20, UIManager.score);
		Assert.Equal(1, UIManager.enemyNum[0]);
		Assert.Same(plane.mat[2], plane.myRender[0].material);
	}

	static List<T> Live<T>() where T : Component
	{
		List<T> list = new List<T>();
		foreach (GameObject go in Engine.Live())
			if (go.activeInHierarchy && go.GetComponent<T>() != null)
				list.Add(go.GetComponent<T>());
		return list;
	}

	/// <summary>
	/// Polls for up to seconds * 30 frames, then calls find once more. It returns null on a
	/// timeout.
	/// </summary>
	static T Until<T>(Func<T> find, float seconds) where T : class
	{
		for (int i = 0; i < seconds * 30 && find() == null; i++)
			Host.Wait(Engine.FrameTime);
		return find();
	}

	static bool Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 30 && !done(); i++)
			Host.Wait(Engine.FrameTime);
		return done();
	}

	static List<Transform> Children(Transform parent)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
			list.Add(parent.GetChild(i));
		return list;
	}

	static int Groups(Transform create, string name, bool named)
	{
		return Children(create).Count(t => t.name.StartsWith(name) == named);
	}

	// the spawners and their planes gone, the ground's markers kept
	static void NoPlanes()
	{
		// Only the spawners and their planes are removed; the ground's markers stay.
		foreach (GameObject go in Engine.Live())
			if (go.GetComponent<NpcCreate>() || go.GetComponent<NpcCreate1>())
				UnityEngine.Object.Destroy(go);
		foreach (Transform plane in Children(UIManager.UIManagerScript.npcPlanes))
			UnityEngine.Object.Destroy(plane.gameObject);
		Host.Wait(0.1f);
	}
}
