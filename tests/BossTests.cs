using UnityEngine;
using Xunit;

public class BossTests
{
	const float Frame = 1f / 30f;

	static T Find<T>() where T : Component
	{
		foreach (GameObject go in Engine.Live())
		{
			T c = go.GetComponent<T>();
			if (c != null)
				return c;
		}
		return null;
	}

	// enter level n and let its NpcCreate spawn the boss now, through its own CreateBoss
	static T Spawn<T>(int level) where T : Boss
	{
		Play.Level(level);
		Assert.Equal(UIManager.UISTATE.GameRun, UIManager.UIManagerScript.uiState);
		NpcCreate npc = Find<NpcCreate>();
		if (npc != null && npc.boss != null)
			npc.SendMessage("CreateBoss");
		else
		{
			Transform prefab = Bosses.Boss(level);
			Transform copy = (Transform)Object.Instantiate(prefab);
			Vector3 control = UIManager.UIManagerScript.control.position;
			copy.position = new Vector3(prefab.position.x, prefab.position.y, control.z + prefab.position.z);
		}
		Host.Wait(Frame);
		T boss = Find<T>();
		Assert.NotNull(boss);
		return boss;
	}

	// hit every part that the boss has opened (layer 8, in UIManager.npcBoss) as a bullet does, until it is beaten
	static void Beat(float seconds)
	{
		int hits = 0;
		for (int f = 0; f < seconds * 30; f++)
		{
			PCManager.blood = 100;
			foreach (Transform part in UIManager.npcBoss)
				if (part && part.gameObject.layer == 8)
				{
					part.SendMessage("ApplyDamage", 100);
					hits++;
				}
			int score = UIManager.score;
			Host.Wait(Frame);
			if (UIManager.score - score >= 300)
			{
				Assert.True(hits > 0);
				Host.Wait(7.8f);
				Assert.Equal(UIManager.UISTATE.GameRun, UIManager.UIManagerScript.uiState);
				Host.Wait(0.3f);
				Assert.Equal(UIManager.UISTATE.GameWin, UIManager.UIManagerScript.uiState);
				return;
			}
		}
		Assert.Fail("the boss was not beaten in " + seconds + " s (" + hits + " hits)");
	}

	// J13: each boss enters, opens its parts, and when beaten gives score +300 and the GameWin screen 8 s later
	[Fact]
	public void Boss01IsBeaten()
	{
		Spawn<Boss01>(1);
		Beat(20);
	}

	[Fact]
	public void Boss11IsBeaten()
	{
		Spawn<Boss11>(2);
		Beat(30);
	}

	[Fact]
	public void Boss04IsBeaten()
	{
		Spawn<Boss04>(4);
		Beat(30);
	}

	[Fact]
	public void Boss05IsBeaten()
	{
		Spawn<Boss05>(5);
		Beat(30);
	}

	[Fact]
	public void Boss06IsBeaten()
	{
		Spawn<Boss06>(6);
		Beat(30);
	}

	[Fact]
	public void Boss07IsBeaten()
	{
		Spawn<Boss07>(7);
		Beat(40);
	}

	[Fact]
	public void Boss08IsBeaten()
	{
		Spawn<Boss08>(8);
		Beat(30);
	}

	[Fact]
	public void Boss09IsBeaten()
	{
		Spawn<Boss09>(9);
		Beat(30);
	}
}
