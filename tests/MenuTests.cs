using System;
using System.IO;
using UnityEngine;
using Xunit;

// The menus, through the start's own scene and prefabs: main menu, plane and level selection, loading,
// the battle HUD, pause, settings, saved progress and ads.
public class MenuTests
{
	static UIManager UI { get { return UIManager.UIManagerScript; } }

	static GameObject Find(string name)
	{
		return Engine.Live().Find(o => o.name == name);
	}

	static void Android(Action action)
	{
		// Setting UNITY_PLATFORM to Android makes Quit and the ad calls take their Android paths.
		// The old value is restored even if the action throws, so later tests run off Android.
		string was = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
		try
		{
			action();
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_PLATFORM", was);
		}
	}

	// what the scripts log while the action runs
	internal static string Log(Action action)
	{
		// The scripts' logs go to Console. Its writer is swapped for the duration and restored
		// even on failure.
		TextWriter was = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(was);
		}
		return log.ToString();
	}

	// from the main menu into level selection
	static void ToLevels()
	{
		// The waits cover the menu tweens: 1 s into plane selection and 1.5 s into level
		// selection.
		Host.Click("Start");
		Host.Wait(1);
		Host.Click("Next");
		Host.Wait(1.5f);
	}

	// the start opens the main menu, reads saved progress, plays music 0 and the UI animation, starts the SDK
	[Fact]
	public void StartOpensTheMainMenuWithMusicAndAnimation()
	{
		Play.Start();
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		Assert.Same(UI.uiParent, Find("MainMenu(Clone)").transform.parent);
		// Plane 0 and level 0 are always unlocked after the start reads saved progress.
		Assert.Equal(1, UIManager.planeUnlock[0]);
		Assert.Equal(1, UIManager.levelUnlock[0]);
		Assert.Same(UI.music[0], UI.audio.clip);
		Assert.True(UI.audio.isPlaying);
		Assert.True(UIManager.uiAnimaObj.animation.IsPlaying("MainMenuLoop"));
		Assert.True(SDK.sdk != null);
		Assert.False(UIManager.isClickButton);
	}

	// Start tweens the menu out and opens plane selection; Quit ends the run on Android only
	// (Setting: see SettingsSwitchMusicAndGoBack)
	[Fact]
	public void MainMenuStartsPlaneSelectionAndQuitsOnAndroid()
	{
		Play.Start();
		GameObject menu = Find("MainMenu(Clone)");
		float y = menu.transform.FindChild("Panel").position.y;
		Assert.True(Host.Click("Start"));
		Host.Wait(0.2f);
		// The panel moves more than 100 units down in 0.2 s; the state changes only after the
		// tween ends.
		Assert.True(menu.transform.FindChild("Panel").position.y < y - 100);
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		Host.Wait(0.5f);
		Assert.True(menu == null);
		Assert.Equal(UIManager.UISTATE.SelectPlane, UI.uiState);
		Assert.NotNull(Find("SelectPlane(Clone)"));

		Play.Start();
		Assert.True(Host.Click("Quit"));
		Host.Wait(0.1f);
		// Quit does nothing off Android.
		Assert.False(Engine.quit);
		Android(() => Host.Click("Quit"));
		Assert.True(Engine.quit);
	}

	// only unlocked planes are chosen; Next opens level selection, whose Return shows plane selection again;
	// Return goes back to the main menu
	[Fact]
	public void PlaneSelectionChoosesUnlockedPlanesAndGoesOnAndBack()
	{
		Play.Start();
		// Only planes 0 and 2 are unlocked. A tap on Plane1 keeps currentPC at 0 and shows a Tip.
		UIManager.planeUnlock[2] = 1;
		Host.Click("Start");
		Host.Wait(1);
		PCManager pcm = PCManager.PCManagerScript;
		Assert.True(Host.Click("Plane1"));
		Assert.Equal(0, pcm.currentPC);
		Assert.NotNull(Find("Tip(Clone)"));
		Assert.True(Host.Click("Plane2"));
		Assert.Equal(2, pcm.currentPC);

		GameObject select = Find("SelectPlane(Clone)");
		Assert.True(Host.Click("Next"));
		Assert.Equal(UIManager.UISTATE.SelectLevels, UI.uiState);
		Host.Wait(1.5f);
		// Plane selection is hidden, not destroyed; Return from level selection shows it again.
		Assert.False(select.activeInHierarchy);
		Assert.True(Host.Click("Return"));
		Assert.Equal(UIManager.UISTATE.SelectPlane, UI.uiState);
		Assert.True(select.activeInHierarchy);
		Host.Wait(1);
		Assert.Null(Find("SelectLevels(Clone)"));
		Assert.Null(GameObject.FindGameObjectWithTag("Levels"));
		Assert.True(Host.Click("Plane0"));
		Assert.Equal(0, pcm.currentPC);

		Assert.True(Host.Click("Return"));
		Host.Wait(1);
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		Assert.True(select == null);
		Assert.NotNull(Find("MainMenu(Clone)"));
	}

	// flags of unlocked levels only, the current one highlighted; a level loads its preview, which scrolls;
	// facility cycles the difficulty; Confirm opens Loading
	[Fact]
	public void LevelSelectionShowsUnlockedLevelsAndPicksLevelAndDifficulty()
	{
		Play.Start();
		UIManager.levelUnlock[1] = 1;
		UIManager.levelUnlock[2] = 1;
		ToLevels();
		SelectLevels menu = Find("SelectLevels(Clone)").GetComponent<SelectLevels>();
		for (int i = 0; i < 9; i++)
			Assert.Equal(i < 3, menu.flagCollider[i].enabled && menu.flagSprite[i].enabled);
		Assert.Equal("xiaohongqiliang", menu.flagSprite[0].spriteName);
		Assert.Equal("Level01", GameObject.FindGameObjectWithTag("Levels").renderer.sharedMaterial.name);
		Assert.False(Host.Click("3"));

		// Button "2" is level index 2, which loads the Level03 preview.
		Assert.True(Host.Click("2"));
		Host.Wait(0.5f);
		Assert.Equal(2, UIManager.curLevelID);
		Assert.Equal("xiaohongqi", menu.flagSprite[0].spriteName);
		Assert.Equal("xiaohongqiliang", menu.flagSprite[2].spriteName);
		Assert.Equal("Level03", GameObject.FindGameObjectWithTag("Levels").renderer.sharedMaterial.name);
		Transform control = GameObject.FindGameObjectWithTag("Control").transform;
		float z = control.position.z;
		Host.Wait(0.5f);
		// The preview scrolls by moving Control forward.
		Assert.True(control.position.z > z);

		// Difficulty cycles 1 → 2 → 3 → 1.
		foreach (int value in new int[] { 2, 3, 1 })
		{
			Assert.True(Host.Click("facility"));
			Assert.Equal(value, UIManager.gameFacilityValue);
		}
		Assert.Equal("easy2", menu.facility[0].spriteName);
		Assert.Equal("hard", menu.facility[2].spriteName);

		Assert.True(Host.Click("Confirm"));
		Assert.Equal(UIManager.UISTATE.Loading, UI.uiState);
		Assert.NotNull(Find("Loading(Clone)"));
	}

	// Loading loads the chosen level, finds its camera, Control and parents, and opens the HUD;
	// past level 9 it goes back to the main menu, from where levels can be chosen again
	[Fact]
	public void LoadingEntersTheLevelOrReturnsPastTheLast()
	{
		Play.Level(2);
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		Assert.Null(Find("Loading(Clone)"));
		Assert.NotNull(Find("GameRun(Clone)"));
		Assert.Same(Camera.mainCamera, UI.gameCamera);
		Assert.Same(GameObject.FindGameObjectWithTag("Control").transform, UI.control);
		Assert.Same(GameObject.FindGameObjectWithTag("PlaneTag").transform, UI.npcPlanes);
		Assert.Same(GameObject.FindGameObjectWithTag("TankTag").transform, UI.npcTanks);
		Assert.Null(GameObject.FindGameObjectWithTag("Levels"));

		Play.Start();
		ToLevels();
		// Index 9 is past the last level (0 to 8), so Loading returns to the main menu.
		UIManager.curLevelID = 9;
		Host.Click("Confirm");
		Host.Wait(1);
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		Assert.Null(Find("Loading(Clone)"));
		Assert.Null(GameObject.FindGameObjectWithTag("Control"));
		Assert.True(UIManager.uiAnimaObj.activeInHierarchy);
		ToLevels();
		Assert.Equal(UIManager.UISTATE.SelectLevels, UI.uiState);
		Assert.True(Host.Click("0"));
		Host.Wait(0.5f);
		Assert.Equal("Level01", GameObject.FindGameObjectWithTag("Levels").renderer.sharedMaterial.name);
	}

	// the HUD follows life, blood, golds and score; Skill launches the bomb and then recharges
	// (Pause: see PauseStopsTimeAndContinuesRestartsOrReturns)
	[Fact]
	public void HudFollowsTheGameAndLaunchesTheSkill()
	{
		Play.Level(1);
		GameRun hud = Find("GameRun(Clone)").GetComponent<GameRun>();
		PCManager.life = 2;
		PCManager.blood = 50;
		UIManager.AddGold(30);
		UIManager.AddScore(120);
		// The HUD labels are given 1.5 s to catch up.
		Host.Wait(1.5f);
		Assert.Equal("2", hud.lifeLabel.text);
		Assert.Equal("30", hud.goldLabel.text);
		Assert.Equal("120", hud.scoreLabel.text);
		// At 50 of 100 blood the dial stands at 135 degrees.
		Assert.Equal(135, hud.bloodObj.eulerAngles.z, 1);

		Assert.True(Host.Click("Skill"));
		Assert.Equal(1f, hud.skillSprite.fillAmount);
		GameObject skill = Find("Skill(Clone)");
		Assert.True(skill.activeInHierarchy);
		Host.Wait(1.9f);
		// pcSkill turns on between 2 s and 3 s after launch.
		Assert.False(PCManager.pcSkill);
		Host.Wait(0.2f);
		Assert.True(PCManager.pcSkill);
		Host.Wait(1);
		Assert.False(PCManager.pcSkill);
		Assert.True(hud.skillSprite.fillAmount < 1f);
		Host.Wait(2);
		Assert.False(skill.activeInHierarchy);
		// The skill is refused while it recharges (fill below 1). A near-empty fill lets it finish
		// within a frame and be launched again.
		Host.Click("Skill");
		Host.Wait(0.1f);
		Assert.False(skill.activeInHierarchy);
		hud.skillSprite.fillAmount = 0.0001f;
		Host.Wait(0.1f);
		Host.Click("Skill");
		Host.Wait(0.1f);
		Assert.True(skill.activeInHierarchy);
	}

	// Pause stops time; Continue resumes; Restart reloads the level; Return goes to the main menu
	[Fact]
	public void PauseStopsTimeAndContinuesRestartsOrReturns()
	{
		Play.Level(1);
		Transform control = UI.control;
		Assert.True(Host.Click("Pause"));
		Host.Wait(0.5f);
		Assert.Equal(UIManager.UISTATE.GamePause, UI.uiState);
		Assert.Equal(0f, Time.timeScale);
		float z = control.position.z;
		Host.Wait(0.5f);
		// Time.timeScale is 0 during pause, so Control does not move.
		Assert.Equal(z, control.position.z);
		Assert.True(Host.Click("Continue"));
		Host.Wait(0.5f);
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Find("Pause(Clone)"));
		Assert.True(control.position.z > z);

		Host.Click("Pause");
		Host.Wait(0.5f);
		Assert.True(Host.Click("Restart"));
		Host.Wait(1);
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		// Restart destroys the old Control and makes a new one, and leaves exactly one HUD.
		Assert.True(control == null);
		Assert.NotNull(UI.control);
		Assert.Single(Engine.Live().FindAll(o => o.name == "GameRun(Clone)"));
		Assert.Equal(1f, Time.timeScale);

		Host.Click("Pause");
		Host.Wait(0.5f);
		Assert.True(Host.Click("Return"));
		Host.Wait(1);
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		Assert.Null(Find("GameRun(Clone)"));
		Assert.Null(Find("Pause(Clone)"));
		Assert.Null(GameObject.FindGameObjectWithTag("Control"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Same(UI.music[0], UI.audio.clip);
		Assert.True(UI.audio.isPlaying);
	}

	// settings open from the main menu and from pause, over the screen they
	// came from, switch the music and go back to that screen
	[Fact]
	public void SettingsSwitchMusicAndGoBack()
	{
		Play.Start();
		Assert.True(Host.Click("Setting"));
		Assert.Equal(UIManager.UISTATE.GameSetting, UI.uiState);
		Host.Wait(0.5f);
		// Settings cover the main menu, so Start cannot be tapped.
		Assert.False(Host.Click("Start"));
		Assert.True(Host.Click("Music"));
		Assert.False(UIManager.playMusic);
		Assert.False(UI.audio.isPlaying);
		Assert.True(Host.Click("Return"));
		Host.Wait(0.5f);
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		Assert.Null(Find("GameSetting(Clone)"));
		Assert.True(Host.Click("Start"));
		Host.Wait(1);
		Assert.Equal(UIManager.UISTATE.SelectPlane, UI.uiState);
		Assert.False(UI.audio.isPlaying);

		Play.Level(1);
		Host.Click("Pause");
		Host.Wait(0.5f);
		Assert.True(Host.Click("Setting"));
		Host.Wait(0.5f);
		Assert.Equal(UIManager.UISTATE.GameSetting, UI.uiState);
		Assert.False(Host.Click("Continue"));
		Assert.True(Host.Click("Music"));
		Assert.False(UIManager.playMusic);
		Assert.False(UI.audio.isPlaying);
		Assert.True(Host.Click("Music"));
		Assert.True(UIManager.playMusic);
		Assert.True(UI.audio.isPlaying);
		Assert.True(Host.Click("Return"));
		Host.Wait(0.5f);
		Assert.Equal(UIManager.UISTATE.GamePause, UI.uiState);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Host.Click("Continue"));
		Host.Wait(0.5f);
		Assert.Equal(UIManager.UISTATE.GameRun, UI.uiState);
		Assert.Equal(1f, Time.timeScale);
	}

	// SaveData writes the progress to the prefs file and the next start reads it back
	[Fact]
	public void SavedProgressIsReadBackAtTheNextStart()
	{
		// A unique temporary prefs file keeps this run's progress apart from others. It is deleted
		// in finally.
		string path = Path.Combine(Path.GetTempPath(), "menu-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		try
		{
			Host.Start(path);
			Host.Wait(1);
			UIManager.levelUnlock[3] = 1;
			UIManager.planeUnlock[2] = 1;
			PCManager.PCManagerScript.pc[1].fireLevel = 2;
			PCManager.PCManagerScript.pc[1].fireType = 1;
			UIManager.golds = 250;
			UIManager.score = 900;
			ToLevels();
			// One tap moves the difficulty from 1 to 2, and 2 is read back at the next start.
			Host.Click("facility");
			UI.SaveData();

			Host.Start(path);
			Host.Wait(1);
			Assert.Equal(1, UIManager.levelUnlock[3]);
			// The neighbouring entries stay 0, showing that only the set flags were saved.
			Assert.Equal(0, UIManager.levelUnlock[4]);
			Assert.Equal(1, UIManager.planeUnlock[2]);
			Assert.Equal(0, UIManager.planeUnlock[3]);
			Assert.Equal(2, PCManager.PCManagerScript.pc[1].fireLevel);
			Assert.Equal(1, PCManager.PCManagerScript.pc[1].fireType);
			Assert.Equal(2, UIManager.gameFacilityValue);
			Assert.Equal(250, UIManager.golds);
			Assert.Equal(900, UIManager.score);
		}
		finally
		{
			File.Delete(path);
		}
	}

	// on Android, with no Java side, each ad call logs its failure; off Android they are logged (the
	// answer that ShowAd gives at once is the adResurgence path of the lost level)
	[Fact]
	public void AdsLogFailureOnAndroidAndAnswerAtOnceOffIt()
	{
		Action pauseAndReturn = () =>
		{
			Play.Level(1);
			Host.Click("Pause");
			Host.Wait(0.5f);
			Host.Click("Return");
			Host.Wait(1);
		};
		string log = Log(() => Android(pauseAndReturn));
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		Assert.DoesNotContain("Ad-----------", log);
		// On Android, with no Java side, each ad call fails. The stack traces show two ShowAd
		// calls and one CloseAd call.
		Assert.Equal(2, log.Split("at SDK.ShowAd(").Length - 1);
		Assert.Contains("at SDK.CloseAd(", log);

		log = Log(pauseAndReturn);
		Assert.Equal(UIManager.UISTATE.MainMenu, UI.uiState);
		// Off Android, the same path logs ShowAd with 2 and 0, then CloseAd.
		Assert.Contains("ShowAd-----------2", log);
		Assert.Contains("ShowAd-----------0", log);
		Assert.Contains("CloseAd-----------", log);
	}
}
