// The host's part: starts the game as Unity would (the start scene), runs its frames at 30 a second, stands
// in for NGUI's camera (a click on a named button) and for the touch screen, and reports what happens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Host
{
	static UIManager.UISTATE shown;
	static Dictionary<FieldInfo, object> initial;

	// a fresh game: engine and script statics reset, the scenes registered, the start scene built
	public static void Start(string prefsPath)
	{
		Engine.Reset(prefsPath);
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(UIManager).Assembly.GetTypes())
				if (!t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly)
							initial[f] = f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> f in initial)
			f.Key.SetValue(null, f.Value is Array ? ((Array)f.Value).Clone() : f.Value);
		LayerMask.SetLayerName(2, "Ignore Raycast");
		LayerMask.SetLayerName(8, "Enemy");
		Engine.AddScene("Start", StartScene.Build);
		Levels.Register();
		Engine.LoadScene("Start");
		shown = UIManager.UIManagerScript.uiState;
		Console.WriteLine("ui: " + shown);
	}

	public static void Wait(float seconds)
	{
		int n = (int)Math.Round(seconds / Engine.FrameTime);
		for (int i = 0; i < n && !Engine.quit; i++)
		{
			Engine.Step();
			Report();
		}
	}

	static void Report()
	{
		if (UIManager.UIManagerScript.uiState != shown)
		{
			shown = UIManager.UIManagerScript.uiState;
			Console.WriteLine("ui: " + shown);
		}
	}

	// NGUI's camera: press, release and click the shown button of that name on the front menu
	public static bool Click(string name)
	{
		Transform ui = UIManager.UIManagerScript.uiParent, front = null;
		for (int i = 0; i < ui.childCount; i++)
		{
			Transform menu = ui.GetChild(i);
			if (menu.name.EndsWith("(Clone)") && menu.gameObject.activeInHierarchy && (front == null || menu.localPosition.z < front.localPosition.z))
				front = menu;
		}
		GameObject button = null, hidden = null;
		foreach (GameObject go in Engine.Live())
			if (go.name == name && go.GetComponent<MyUIButton>() != null)
			{
				if (go.activeInHierarchy && go.GetComponent<BoxCollider>().enabled && go.transform.parent == front)
					button = go;
				else
					hidden = go;
			}
		if (button == null)
		{
			Console.WriteLine(hidden == null ? "no button " + name : "refused: " + name + " is not shown or is off");
			return false;
		}
		button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		button.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		Report();
		return true;
	}

	public static string State()
	{
		UIManager ui = UIManager.UIManagerScript;
		PCManager pcm = PCManager.PCManagerScript;
		PC pc = pcm.pc[pcm.currentPC];
		int alive = ui.npcPlanes == null ? 0 : ui.npcPlanes.childCount + ui.npcTanks.childCount;
		return "state: ui=" + ui.uiState + " level=" + (UIManager.curLevelID + 1) + " plane=" + pcm.currentPC
			+ " fire=" + pc.fireLevel + "/" + pc.fireType + " life=" + PCManager.life + " blood=" + PCManager.blood
			+ " golds=" + UIManager.golds + " score=" + UIManager.score + " player=" + (pcm.pcObj ? pcm.pcState.ToString() : "none")
			+ " alive=" + alive + " killed=" + string.Join(",", UIManager.enemyNum) + " boss=" + UIManager.npcBoss.Length
			+ " difficulty=" + UIManager.gameFacilityValue + " music=" + (UIManager.playMusic ? "on" : "off") + " timeScale=" + Time.timeScale;
	}

	// one typed command: wait S, click NAME, touch X Y, mouse X Y, release, state
	public static void Command(string line)
	{
		string[] w = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		CultureInfo c = CultureInfo.InvariantCulture;
		switch (w[0])
		{
			case "wait":
				Wait(w.Length > 1 ? float.Parse(w[1], c) : 1f);
				break;
			case "click":
				Click(w.Length > 1 ? w[1] : "");
				break;
			case "touch":
				Input.SetTouch(float.Parse(w[1], c), float.Parse(w[2], c), TouchPhase.Moved);
				break;
			case "mouse":
				Input.SetMouse(float.Parse(w[1], c), float.Parse(w[2], c));
				break;
			case "release":
				Input.Release();
				break;
			case "state":
				Console.WriteLine(State());
				break;
			default:
				Console.WriteLine("commands: wait S, click NAME, touch X Y, mouse X Y, release, state, quit");
				break;
		}
	}
}
