// The host's part: the menu prefabs of UIManager.currentMenu, in UISTATE order, each with only the buttons,
// labels, sprites, tweens, colliders and audio that its script reads. Nothing is drawn.
using UnityEngine;

/// <summary>
/// Builds one UIMenu per slot and gives each used UISTATE a prefab whose script fields point at
/// child objects made here. Every builder follows one pattern: a root carrying the menu script,
/// Slide tweens whose first one calls AnimaFinish on the root, Button children that send
/// ButtonMessage to the root, and finally Make.PrefabT. The menu scripts' ButtonMessage switches on
/// strings matching these button names, for example "Return" or "Plane2", so renaming a button here
/// changes which branch runs.
/// </summary>
public static class Menus
{
	public static UIMenu[] Build()
	{
		// Depth runs 0, -1, ... -10 by index. Slots not assigned below keep a UIMenu with no obj.
		UIMenu[] menus = new UIMenu[11];
		for (int i = 0; i < menus.Length; i++)
			menus[i] = new UIMenu { depth = -i };
		menus[(int)UIManager.UISTATE.MainMenu].obj = MainMenu();
		menus[(int)UIManager.UISTATE.SelectPlane].obj = SelectPlane();
		menus[(int)UIManager.UISTATE.SelectLevels].obj = SelectLevels();
		menus[(int)UIManager.UISTATE.Loading].obj = Loading();
		menus[(int)UIManager.UISTATE.GameRun].obj = GameRun();
		menus[(int)UIManager.UISTATE.GamePause].obj = Pause();
		menus[(int)UIManager.UISTATE.GameSetting].obj = GameSetting();
		menus[(int)UIManager.UISTATE.GameWin].obj = GameWin();
		menus[(int)UIManager.UISTATE.GameFail].obj = GameFail();
		return menus;
	}

	/// <summary>
	/// One click clip, shared by every button.
	/// </summary>
	static AudioClip click = new AudioClip("click", 0.2f);

	// a button as NGUI's camera finds it: a collider, and MyUIButton sending ButtonMessage to the menu
	static GameObject Button(GameObject menu, string name)
	{
		GameObject go = Make.Obj(name, menu.transform);
		// A non-trigger 100 by 40 box; SelectLevels later reads this same collider back with
		// GetComponent.
		Make.Box(go, new Vector3(100, 40, 1), false);
		MyUIButton button = go.AddComponent<MyUIButton>();
		// The target is the menu root, so ButtonMessage reaches the menu script there rather than
		// the button.
		button.sendTarget = menu.transform;
		button.functionName = "ButtonMessage";
		button.tweenTarget = go.transform;
		button.audioClip = click;
		return go;
	}

	static void Buttons(GameObject menu, params string[] names)
	{
		foreach (string name in names)
			Button(menu, name);
	}

	// a tween that slides a panel in; the first of a menu tells the menu when it has finished
	static TweenTransform Slide(GameObject menu, string name, bool receiver)
	{
		GameObject go = Make.Obj(name, menu.transform);
		// Added disabled through Make.Off, so it waits for the menu's Start to enable it; it moves
		// between the Out point 600 below and the In point at the root's origin.
		TweenTransform tween = Make.Off<TweenTransform>(go);
		tween.duration = 0.3f;
		tween.from = Make.Obj(name + "Out", menu.transform, new Vector3(0, -600, 0)).transform;
		tween.to = Make.Obj(name + "In", menu.transform).transform;
		// Only one tween per menu has the receiver, so AnimaFinish runs once per slide even when
		// several tweens move together.
		if (receiver)
		{
			tween.eventReceiver = menu;
			tween.callWhenFinished = "AnimaFinish";
		}
		return tween;
	}

	static T Widget<T>(GameObject menu, string name) where T : MonoBehaviour
	{
		return Make.Obj(name, menu.transform).AddComponent<T>();
	}

	static T[] Widgets<T>(GameObject menu, string name, int count) where T : MonoBehaviour
	{
		T[] list = new T[count];
		for (int i = 0; i < count; i++)
			list[i] = Widget<T>(menu, name + i);
		return list;
	}

	static Transform MainMenu()
	{
		GameObject go = new GameObject("MainMenu");
		// Panel comes first and drives AnimaFinish; Title slides alongside it without a callback.
		go.AddComponent<MainMenu>().anima = new UITweener[] { Slide(go, "Panel", true), Slide(go, "Title", false) };
		Buttons(go, "Start", "Setting", "Quit");
		return Make.PrefabT(go);
	}

	static Transform SelectPlane()
	{
		GameObject go = new GameObject("SelectPlane");
		// This root carries a tag; the other menu roots here do not.
		go.tag = "SelectPlaneTag";
		go.AddComponent<SelectPlane>().anima = new UITweener[] { Slide(go, "Panel", true) };
		// SelectPlane reads the digit after the five letters of "Plane" as the plane index, so
		// these names must keep that form.
		Buttons(go, "Plane0", "Plane1", "Plane2", "Plane3", "Next", "Return");
		return Make.PrefabT(go);
	}

	static Transform SelectLevels()
	{
		GameObject go = new GameObject("SelectLevels");
		SelectLevels menu = go.AddComponent<SelectLevels>();
		menu.panelTween = new TweenTransform[] { Slide(go, "Left", true), Slide(go, "Right", false) };
		menu.facility = new UISprite[] { Widget<UISprite>(go, "easy"), Widget<UISprite>(go, "common"), Widget<UISprite>(go, "hard") };
		menu.optionTrans = Make.Obj("option", go.transform).transform;
		menu.levels = Widget<UITexture>(go, "levels");
		menu.flagSprite = new UISprite[9];
		menu.flagCollider = new BoxCollider[9];
		menu.arrowSprite = new UISprite[9];
		// Nine flags, each a button named "0" to "8" with a sprite added. Arrows are made only for
		// flags 0 to 7, so arrowSprite[8] stays null.
		for (int i = 0; i < 9; i++)
		{
			GameObject flag = Button(go, i.ToString());
			menu.flagSprite[i] = flag.AddComponent<UISprite>();
			// Reads back the box that Button added, so each flag's collider sits on the same
			// object as its button.
			menu.flagCollider[i] = flag.GetComponent<BoxCollider>();
			if (i < 8)
				menu.arrowSprite[i] = Widget<UISprite>(go, "arrow" + i);
		}
		Buttons(go, "facility", "Confirm", "Return");
		return Make.PrefabT(go);
	}

	static Transform Loading()
	{
		GameObject go = new GameObject("Loading");
		go.AddComponent<Loading>().load = Make.Obj("load", go.transform).transform;
		return Make.PrefabT(go);
	}

	static Transform GameRun()
	{
		GameObject go = new GameObject("GameRun");
		GameRun hud = go.AddComponent<GameRun>();
		hud.lifeLabel = Widget<UILabel>(go, "life");
		hud.goldLabel = Widget<UILabel>(go, "gold");
		hud.scoreLabel = Widget<UILabel>(go, "score");
		hud.bloodObj = Make.Obj("blood", go.transform).transform;
		hud.skillSprite = Widget<UISprite>(go, "skillSprite");
		hud.skillObj = Make.Obj("skillObj", go.transform).transform;
		Buttons(go, "Pause", "Skill");
		return Make.PrefabT(go);
	}

	static Transform Pause()
	{
		GameObject go = new GameObject("Pause");
		// Pause and GameSetting type anima as TweenTransform[], while the other menus use
		// UITweener[]. Slide returns a TweenTransform, so it fits both.
		go.AddComponent<Pause>().anima = new TweenTransform[] { Slide(go, "Panel", true) };
		Buttons(go, "Continue", "Restart", "Return", "Setting");
		return Make.PrefabT(go);
	}

	static Transform GameSetting()
	{
		GameObject go = new GameObject("GameSetting");
		go.AddComponent<GameSetting>().anima = new TweenTransform[] { Slide(go, "Panel", true) };
		Buttons(go, "Music", "Return");
		return Make.PrefabT(go);
	}

	static Transform GameWin()
	{
		GameObject go = new GameObject("GameWin");
		go.AddComponent<AudioSource>().clip = new AudioClip("count", 5);
		GameWin menu = go.AddComponent<GameWin>();
		menu.tween = new UITweener[] { Slide(go, "Panel", true) };
		menu.scoreLabel = Widget<UILabel>(go, "score");
		menu.goldLabel = Widget<UILabel>(go, "gold");
		// Six rows of enemy sprite, x sign and count label (enemy0, x0, enemyNum0 and so on), so
		// the three arrays are aligned by index.
		menu.enemySprite = Widgets<UISprite>(go, "enemy", 6);
		menu.xSprite = Widgets<UISprite>(go, "x", 6);
		menu.enemeLabel = Widgets<UILabel>(go, "enemyNum", 6);
		Buttons(go, "Next", "Return");
		return Make.PrefabT(go);
	}

	static Transform GameFail()
	{
		GameObject go = new GameObject("GameFail");
		go.AddComponent<AudioSource>().clip = new AudioClip("fail", 10);
		GameFail menu = go.AddComponent<GameFail>();
		menu.tween = new UITweener[] { Slide(go, "Panel", true) };
		menu.timerLabel = Widget<UILabel>(go, "timer");
		menu.goldLabel = Widget<UILabel>(go, "gold");
		Buttons(go, "Resurgence", "adResurgence", "Return");
		return Make.PrefabT(go);
	}
}
