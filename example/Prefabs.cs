// The host's part: the prefabs shared by the start scene and the levels (bullets, pickups, rewards,
// explosions), built in code in place of Unity's prefab files. Missing art is a blank placeholder.
using UnityEngine;

/// <summary>
/// Build creates every shared template once and stores it in the static fields that level code
/// reads; Buffers only packages those fields, so Build must run first. The order inside Build
/// matters: splitBullet is made before bullet03, which holds it; textEffect and sound are made
/// before the pickups that use them; and pickups are made before the Reward that chooses among
/// them. Every template ends in Make.Prefab, so none of them takes part in frames until it is
/// copied.
/// </summary>
public static class Prefabs
{
	public static GameObject bullet01, bullet02, bullet03, splitBullet;
	public static GameObject[] enemyBullets;
	public static GameObject[] pickups;
	public static GameObject reward, explosion, smoke;
	public static Transform textEffect;
	public static AudioClip sound;

	public static void Build()
	{
		sound = new AudioClip("effect", 0.5f);
		bullet01 = StraightBullet("PCBullet01", 6);
		// Damage 3, against 6 for the plain bullet; it is built here because bullet03 below holds
		// it.
		splitBullet = StraightBullet("PCBullet01Split", 3);

		GameObject go = new GameObject("PCBullet03");
		PCBullet03 split = go.AddComponent<PCBullet03>();
		split.damage = 5;
		split.speed = 30;
		split.splitTime = 0.4f;
		split.bullet = splitBullet;
		bullet03 = Make.Prefab(go);

		go = new GameObject("PCBullet02");
		PCBullet02 missile = go.AddComponent<PCBullet02>();
		missile.damage = 12;
		// The missile's smoke is a continuous child emitter, so Make.Prefab marks it together with
		// the missile.
		missile.smork = Make.Emitter(Make.Obj("smoke", go.transform), false, 10, 0.5f, Vector3.zero);
		bullet02 = Make.Prefab(go);

		enemyBullets = new GameObject[] { EnemyBullet("EnemyBullet01", 5, 14), EnemyBullet("EnemyBullet02", 10, 10) };

		GameObject part = new GameObject("ExplosionPart");
		Make.Emitter(part, true, 8, 1f, new Vector3(0, 0, 3));
		part.AddComponent<PlayMusic>().Audio = sound;
		// ExplosionPart becomes a template of its own and is referenced twice by the explosion:
		// once at delay 0, and once at delay 0.3 raised by 1.
		Make.Prefab(part);
		go = new GameObject("Explosion");
		ExploControl explo = go.AddComponent<ExploControl>();
		explo.exploClip = new AudioClip("explosion", 1f);
		explo.ambientEmitters = new ExplosionPart[] { new ExplosionPart { gameObject = part, delay = 0f }, new ExplosionPart { gameObject = part, delay = 0.3f, yOffset = 1f } };
		explosion = Make.Prefab(go);

		go = new GameObject("Smoke");
		Make.Emitter(go, false, 5, 1f, Vector3.up);
		smoke = Make.Prefab(go);

		go = new GameObject("TextEffect");
		go.AddComponent<TexEffects>();
		Animation anim = go.AddComponent<Animation>();
		anim.AddClip("TextEffect", 1f, false, "DestroyThis");
		anim.playAutomatically = true;
		textEffect = Make.PrefabT(go);

		// Props types 0-6: blood +30, blood +70, fire type, fire up, wingman 1, wingman 2, gold
		string[] names = { "Blood30", "Blood70", "FireType", "FireUp", "WingmanProp01", "WingmanProp02", "Gold" };
		pickups = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			go = new GameObject(names[i]);
			Props props = go.AddComponent<Props>();
			// type is the index into names, so the order of names decides which pickup is which;
			// for example, pickups[6] is Gold with type 6.
			props.type = i;
			props.textEffect = textEffect;
			props.Audio = sound;
			props.props = new Transform[5];
			for (int j = 0; j < 5; j++)
				props.props[j] = Make.Obj("part" + j, go.transform).transform;
			props.fireRender = new MeshRenderer[3];
			for (int j = 0; j < 3; j++)
			{
				props.fireRender[j] = Make.Render(Make.Obj("fire" + j, go.transform), new Material("fire" + j))[0];
				// All three fire renderers start hidden.
				props.fireRender[j].enabled = false;
			}
			// Every pickup gets the same 8-unit trigger box.
			Make.Box(go, new Vector3(8, 8, 8), true);
			pickups[i] = Make.Prefab(go);
		}

		go = new GameObject("Reward");
		// RandomProps receives this same array, so it chooses among all seven pickups in this
		// order.
		go.AddComponent<RandomProps>().propObj = pickups;
		reward = Make.Prefab(go);
	}

	static GameObject StraightBullet(string name, int damage)
	{
		GameObject go = new GameObject(name);
		PCBullet01 bullet = go.AddComponent<PCBullet01>();
		bullet.damage = damage;
		bullet.speed = 40;
		return Make.Prefab(go);
	}

	// an enemy bullet is a one-shot particle emitter whose particles cost the player blood
	static GameObject EnemyBullet(string name, int damage, float speed)
	{
		GameObject go = new GameObject(name);
		// One particle with energy 5, moving along local z at the given speed, for example 10 for
		// EnemyBullet02.
		Make.Emitter(go, true, 1, 5f, new Vector3(0, 0, speed));
		// The damage goes into Demage, as the field is spelled: 5 for EnemyBullet01 and 10 for
		// EnemyBullet02.
		go.AddComponent<ParticleCollider>().Demage = damage;
		return Make.Prefab(go);
	}

	// every bullet and pickup, for the ObjectBuffer
	public static Buffer[] Buffers()
	{
		System.Collections.Generic.List<Buffer> list = new System.Collections.Generic.List<Buffer>();
		// Pool sizes are 40 per player bullet, 60 per enemy bullet and 4 per pickup; with 4 + 2 +
		// 7 prefabs that makes 13 buffers. Reward, explosion, smoke and textEffect are not pooled.
		foreach (GameObject b in new GameObject[] { bullet01, bullet02, bullet03, splitBullet })
			list.Add(new Buffer { prefab = b, bufferSize = 40 });
		foreach (GameObject b in enemyBullets)
			list.Add(new Buffer { prefab = b, bufferSize = 60 });
		foreach (GameObject p in pickups)
			list.Add(new Buffer { prefab = p, bufferSize = 4 });
		return list.ToArray();
	}
}
