// The host's part: the scenes that Application.LoadLevelAsync loads, built in code in place of scene files:
// "Null", the level previews "SelectLevel01".."09" and the levels "GameScene01".."09".
using UnityEngine;

public static class Levels
{
	public static void Register()
	{
		Engine.AddScene("Null", () => { });
		for (int i = 1; i <= 9; i++)
		{
			int level = i;
			Engine.AddScene("SelectLevel0" + level, () => Preview(level));
			Engine.AddScene("GameScene0" + level, () => Game(level));
		}
	}

	// the preview that level selection scrolls: a Control and the "Levels" picture
	static void Preview(int level)
	{
		Make.Tagged("Control", null, Vector3.zero, "Control").AddComponent<Control>();
		GameObject pic = Make.Tagged("Levels", null, Vector3.zero, "Levels");
		pic.AddComponent<MeshFilter>();
		pic.AddComponent<MeshRenderer>().sharedMaterial = new Material("Level0" + level) { mainTexture = new Texture(512, 512) };
		MySprite sprite = pic.AddComponent<MySprite>();
		sprite.spriteName = "level0" + level;
		sprite.atlas = Make.Obj("Atlas", pic.transform).AddComponent<UIAtlas>();
		sprite.atlas.spriteList = new UIAtlas.Sprite[] { new UIAtlas.Sprite { name = sprite.spriteName, inner = new Rect(0, 0, 0.5f, 0.25f) } };
	}

	// a level: the scrolling Control with the main camera and the trigger volumes, the enemy parents,
	// then the level's terrain, enemies and boss
	public static Control Game(int level)
	{
		GameObject go = Make.Tagged("Control", null, new Vector3(0, 80, 0), "Control");
		Control control = go.AddComponent<Control>();
		control.moveSpeed = 6;
		GameObject cam = Make.Tagged("Main Camera", go.transform, Vector3.zero, "MainCamera");
		cam.transform.localRotation = Quaternion.Euler(90, 0, 0);
		cam.AddComponent<Camera>();
		Volume(go.transform, "TriggerEnter", 40);
		Volume(go.transform, "TriggerExit", -70);
		GameObject ground = Make.Obj("Ground", go.transform, new Vector3(0, -70, 0));
		ground.layer = 2;
		Make.Box(ground, new Vector3(300, 2, 300), true);
		TerrainCollision terrain = ground.AddComponent<TerrainCollision>();
		terrain.destroyParticle = Prefabs.explosion;
		terrain.destroyParticle1 = Prefabs.explosion;

		Make.Tagged("Planes", null, Vector3.zero, "PlaneTag");
		Make.Tagged("Tanks", null, Vector3.zero, "TankTag");
		Enemies.Build(level, go.transform);
		return control;
	}

	// a thin volume across the ground, ahead of the view (TriggerEnter) or behind it (TriggerExit)
	static void Volume(Transform control, string tag, float z)
	{
		GameObject go = Make.Tagged(tag, control, new Vector3(0, -80, z), tag);
		go.layer = 2;
		Make.Box(go, new Vector3(300, 40, 4), true);
	}
}
