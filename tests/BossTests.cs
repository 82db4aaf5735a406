using UnityEngine;
using Xunit;

public class BossTests
{
	/// <summary>
	/// The loops below count seconds * 30 frames, so one frame is 1/30 s. For example, Beat(20)
	/// runs for 600 frames.
	/// </summary>
	const float Frame = 1f / 30f;

	/// <summary>
	/// Returns the first live object that has a T, or null if there is none.
	/// </summary>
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
		Assert.Same(Bosses.Boss(level), npc.boss);
		// CreateBoss is called at once rather than waiting for the level's own timing. One frame
		// then lets the boss appear.
		npc.SendMessage("CreateBoss");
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
			// Blood is refilled every frame so the player cannot die and end the fight with
			// GameFail instead.
			PCManager.blood = 100;
			foreach (Transform part in UIManager.npcBoss)
				if (part && part.gameObject.layer == 8)
				{
					part.SendMessage("ApplyDamage", 100);
					hits++;
				}
			int score = UIManager.score;
			Host.Wait(Frame);
			// A jump of 300 or more in one frame marks the boss kill; ordinary kills give only 10
			// to 30.
			if (UIManager.score - score >= 300)
			{
				Assert.True(hits > 0);
				// These two waits bracket the 8 s delay: the state is still GameRun at 7.8 s and
				// is GameWin by 8.1 s.
				Host.Wait(7.8f);
				Assert.Equal(UIManager.UISTATE.GameRun, UIManager.UIManagerScript.uiState);
				Host.Wait(0.3f);
				Assert.Equal(UIManager.UISTATE.GameWin, UIManager.UIManagerScript.uiState);
				return;
			}
		}
		Assert.Fail("the boss was not beaten in " + seconds + " s (" + hits + " hits)");
	}

	// each boss enters, opens its parts, and when beaten gives score +300 and the GameWin screen 8 s later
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

	static UIManager.UISTATE Ui { get { return UIManager.UIManagerScript.uiState; } }

	// 8 s after GameOver(GameWin) the GameWin screen counts up the kills, unlocks and saves the next level;
	// Next loads that level through Loading; Return goes to the main menu
	[Fact]
	public void LevelWonUnlocksNextLevel()
	{
		Play.Level(1);
		// The added kills give the count-up something to show: enemyNum[1] rising by 4 passes
		// through 1, 2 and 3.
		UIManager.enemyNum[1] += 4;
		UIManager.enemyNum[4] += 2;
		UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);
		// These waits bracket the 8 s delay: 7.9 s still shows GameRun, 8.1 s shows GameWin.
		Host.Wait(7.9f);
		Assert.Equal(UIManager.UISTATE.GameRun, Ui);
		Host.Wait(0.2f);
		Assert.Equal(UIManager.UISTATE.GameWin, Ui);
		Assert.Equal(1, UIManager.curLevelID);
		Assert.Equal(1, PlayerPrefs.GetInt("levelUnlock1", 0));
		GameWin win = Find<GameWin>();
		int[] kills = (int[])UIManager.enemyNum.Clone();
		System.Collections.Generic.HashSet<string> shown = new System.Collections.Generic.HashSet<string>();
		// Samples the label for 45 frames (1.5 s) to catch the intermediate counts.
		for (int f = 0; f < 45; f++)
		{
			Host.Wait(Frame);
			shown.Add(win.enemeLabel[1].text);
		}
		Assert.True(shown.Contains("1") && shown.Contains("2") && shown.Contains("3"));
		for (int i = 0; i < 6; i++)
			Assert.Equal(kills[i].ToString(), win.enemeLabel[i].text);

		Assert.True(Host.Click("Next"));
		bool loading = false;
		// Allows up to 90 frames (3 s) for Loading to finish; the loop also records that Loading
		// was passed through.
		for (int f = 0; f < 90 && Ui != UIManager.UISTATE.GameRun; f++)
		{
			Host.Wait(Frame);
			loading |= Ui == UIManager.UISTATE.Loading;
		}
		Assert.True(loading);
		Assert.Equal(UIManager.UISTATE.GameRun, Ui);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Control"));
		Assert.Equal(1f, Time.timeScale);

		UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);
		Host.Wait(8.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("levelUnlock2", 0));
		Assert.True(Host.Click("Return"));
		Host.Wait(1);
		Assert.Equal(UIManager.UISTATE.MainMenu, Ui);
		Assert.Null(GameObject.FindGameObjectWithTag("Control"));
	}

	static void LoseLastLife()
	{
		Assert.True(PCManager.PCManagerScript.pcObj);
		PCManager.PCManagerScript.PCApplyDamage(100);
		PCManager.PCManagerScript.PCApplyDamage(1);
		// These waits bracket the 4 s delay before GameFail; the last 0.5 s lets the screen open.
		Host.Wait(3.8f);
		Assert.Equal(UIManager.UISTATE.GameRun, Ui);
		Host.Wait(0.4f);
		Assert.Equal(UIManager.UISTATE.GameFail, Ui);
		Host.Wait(0.5f);
	}

	static void Revived()
	{
		Host.Wait(1);
		Assert.Equal(UIManager.UISTATE.GameRun, Ui);
		Assert.Null(Find<GameFail>());
		Assert.Equal(1, PCManager.life);
		Assert.True(PCManager.PCManagerScript.pcObj);
		Assert.Equal(1f, Time.timeScale);
	}

	// 4 s after the last life is lost GameFail shows; Resurgence costs 500 gold (refused with less), once
	// however often it is tapped, and revives with one life; adResurgence goes through SDK.ShowAd to ShowAdFinish
	// and revives the same way, with no gold; Return goes to the main menu
	[Fact]
	public void LevelLostOffersResurgence()
	{
		Play.Level(1);
		LoseLastLife();
		UIManager.golds = 499;
		Assert.True(Host.Click("Resurgence"));
		Host.Wait(1);
		Assert.Equal(UIManager.UISTATE.GameFail, Ui);
		Assert.Equal(499, UIManager.golds);
		UIManager.golds = 1000;
		// Two taps but one charge: 1000 gold becomes 500.
		Assert.True(Host.Click("Resurgence"));
		Assert.True(Host.Click("Resurgence"));
		Revived();
		Assert.Equal(500, UIManager.golds);

		LoseLastLife();
		UIManager.golds = 0;
		// Off Android, ShowAd logs its answer; 1 is the value the revive path gets.
		Assert.Contains("ShowAd-----------1", MenuTests.Log(() => Assert.True(Host.Click("adResurgence"))));
		Revived();
		Assert.Equal(0, UIManager.golds);

		LoseLastLife();
		Assert.True(Host.Click("Return"));
		Host.Wait(1);
		Assert.Equal(UIManager.UISTATE.MainMenu, Ui);
		Assert.Null(GameObject.FindGameObjectWithTag("Control"));
	}
}
