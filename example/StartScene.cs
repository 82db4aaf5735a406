// The host's part: the start scene, built in code in place of Unity's scene file. A persistent root holds
// UIManager (with the menu prefabs), PCManager (the planes), ObjectBuffer, SDK and the UI animation.
using UnityEngine;

public static class StartScene
{
	public static void Build()
	{
		// Prefabs must be built first: the lines below read Prefabs.explosion, the bullet prefabs
		// and Prefabs.Buffers().
		Prefabs.Build();

		GameObject root = new GameObject("Main");
		root.AddComponent<AudioSource>();
		UIManager ui = root.AddComponent<UIManager>();
		ui.uiState = UIManager.UISTATE.MainMenu;
		// Index 0 is the menu clip, and the start plays music[0]; the three battle clips follow
		// it.
		ui.music = new AudioClip[] { new AudioClip("menu", 60), new AudioClip("battle1", 60), new AudioClip("battle2", 60), new AudioClip("battle3", 60) };
		ui.uiParent = Make.Obj("UIRoot", root.transform, new Vector3(0, -1000, 0)).transform;
		ui.uiCamera = Make.Obj("UICamera", ui.uiParent).AddComponent<Camera>();
		ui.texEffectsParent = Make.Obj("TexEffects", ui.uiParent).transform;
		ui.tipPrefab = Make.Prefab(new GameObject("Tip"));
		ui.tipPrefab.AddComponent<UILabel>();
		ui.currentMenu = Menus.Build();

		PCManager pcm = Make.Obj("PCManager", root.transform).AddComponent<PCManager>();
		pcm.exp = Prefabs.explosion;
		// One entry per selectable plane: i = 0..3 gives the names PC01..PC04 and
		// Wingman01..Wingman04.
		pcm.pc = new PC[4];
		for (int i = 0; i < pcm.pc.Length; i++)
		{
			pcm.pc[i] = new PC();
			pcm.pc[i].PCPrefab = Plane("PC0" + (i + 1), true);
			pcm.pc[i].Wingman = Plane("Wingman0" + (i + 1), false);
			pcm.pc[i].winmanMat = new Material("Wingman0" + (i + 1));
			pcm.pc[i].PCSkillPrefab = Skill();
		}

		Make.Obj("ObjectBuffer", root.transform).AddComponent<ObjectBuffer>().buffer = Prefabs.Buffers();
		Make.Obj("SDK", root.transform).AddComponent<SDK>();

		// The tag strings must match the ones the game looks up, or the animation and its camera
		// are not found.
		GameObject anima = Make.Tagged("UIAnima", root.transform, Vector3.zero, "UIAnimaTag");
		anima.AddComponent<Animation>().AddClip("MainMenuLoop", 10, true, null);
		Make.Tagged("UIAnimaCamera", anima.transform, Vector3.zero, "uiAnimaCameraTag").AddComponent<Camera>();
	}

	// a plane: PlaneCtrl (off until it may shoot) with its launchers, 3 fire types x 4 fire levels
	static Transform Plane(string name, bool player)
	{
		GameObject go = new GameObject(name);
		PlaneCtrl ctrl = Make.Off<PlaneCtrl>(go);
		ctrl.rotate = Make.Obj("rotate", go.transform).transform;
		ctrl.mat = Make.Mats(name);
		ctrl.myRender = Make.Render(ctrl.rotate.gameObject, ctrl.mat[0]);
		// Only the player's plane gets PCTag and a box; wingmen are built without either.
		if (player)
		{
			go.tag = "PCTag";
			Make.Box(go, new Vector3(3, 2, 3), true);
		}
		// The order follows the fire type index: 0 straight, 1 homing missile, 2 split.
		GameObject[] bullets = { Prefabs.bullet01, Prefabs.bullet02, Prefabs.bullet03 };
		ctrl.fireType = new FireType[3];
		for (int t = 0; t < 3; t++)
		{
			ctrl.fireType[t] = new FireType();
			ctrl.fireType[t].fire01 = Launchers(go.transform, t, 1, bullets[t]);
			ctrl.fireType[t].fire02 = Launchers(go.transform, t, 2, bullets[t]);
			ctrl.fireType[t].fire03 = Launchers(go.transform, t, 3, bullets[t]);
			ctrl.fireType[t].fire04 = Launchers(go.transform, t, 4, bullets[t]);
		}
		return Make.PrefabT(go);
	}

	// fire type 0: Flower01 with straight bullets; 1: Flower03 with homing missiles; 2: Flower03 with split bullets
	static FlowerAttribute[] Launchers(Transform plane, int type, int count, GameObject bullet)
	{
		FlowerAttribute[] list = new FlowerAttribute[count];
		for (int i = 0; i < count; i++)
		{
			// This spreads the muzzles evenly around the centre. With count 4, side is -1.5, -0.5,
			// 0.5, 1.5, which gives x from -1.8 to 1.8 and a yaw from -9 to 9 degrees.
			float side = i - (count - 1) / 2f;
			GameObject go = Make.Obj("Fire" + type + "_" + count + "_" + i, plane, new Vector3(side * 1.2f, 0, 1.5f));
			go.transform.localRotation = Quaternion.Euler(0, side * 6, 0);
			FlowerAttribute f;
			if (type == 0)
				f = Make.Off<Flower01>(go);
			else
			{
				Flower03 f3 = Make.Off<Flower03>(go);
				f3.type = type;
				f = f3;
			}
			f.bullet = bullet;
			// Each launcher fires from its own transform, so the spread above is the spread of the
			// shots.
			f.bulletPos = new Transform[] { go.transform };
			// Homing missiles fire every 1.5 s; straight and split bullets fire every 0.25 s.
			f.intervalTime = type == 1 ? 1.5f : 0.25f;
			list[i] = f;
		}
		return list;
	}

	// the bomb starts below the screen and sweeps across it while Skill02 turns pcSkill on (2 s to 3 s);
	// Skill01 hides it once it has left the top
	static GameObject Skill()
	{
		GameObject go = Make.Obj("Skill", null, new Vector3(0, -30, -80));
		go.AddComponent<Skill01>();
		go.AddComponent<Skill02>();
		return Make.Prefab(go);
	}
}
