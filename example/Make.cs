// The host's part: small helpers that build, in code, what the game's scenes and prefabs held in Unity.
using UnityEngine;

/// <summary>
/// Builds GameObjects and attaches the components the game's scripts read, and each helper returns
/// what it made so calls can be nested. Obj is the base: Tagged, Target and Points create their
/// objects through it. The other helpers take an existing object and add one configured component
/// to it. Prefab and PrefabT pass a finished object to Engine.Prefab, which marks it and all its
/// children as a template that later copies are made from.
/// </summary>
public static class Make
{
	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		// With a null parent the object stays at the scene root, and the position below is then
		// effectively a world position.
		if (parent != null)
			go.transform.parent = parent;
		// Set after parenting so the value is relative to the new parent.
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GameObject Obj(string name, Transform parent) { return Obj(name, parent, Vector3.zero); }

	public static GameObject Tagged(string name, Transform parent, Vector3 localPosition, string tag)
	{
		GameObject go = Obj(name, parent, localPosition);
		go.tag = tag;
		return go;
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	// an enemy part that bullets can hit: layer 8 ("Enemy") with a box
	public static GameObject Target(string name, Transform parent, Vector3 localPosition, Vector3 size)
	{
		GameObject go = Obj(name, parent, localPosition);
		go.layer = 8;
		// The box is a trigger, so contacts are reported as trigger events and do not block
		// movement.
		Box(go, size, true);
		return go;
	}

	public static T Off<T>(GameObject go) where T : Behaviour
	{
		T b = go.AddComponent<T>();
		// Added disabled so it does nothing until the caller enables it; the menu tweens start
		// this way, and their menu's Start turns them on.
		b.enabled = false;
		return b;
	}

	// normal, flash and wrecked materials, as the enemies' myRender / mat pairs expect
	public static Material[] Mats(string name)
	{
		// The order is fixed by index: 0 normal, 1 flash, 2 dead. For example, Mats("Tank") gives
		// Tank, TankFlash and TankDead.
		return new Material[] { new Material(name), new Material(name + "Flash"), new Material(name + "Dead") };
	}

	public static MeshRenderer[] Render(GameObject go, Material material)
	{
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.material = material;
		// Wrapped in a one-element array to match the renderer fields; callers that want the
		// renderer itself take [0].
		return new MeshRenderer[] { r };
	}

	public static Animation Anim(GameObject go, params string[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (string clip in clips)
			anim.AddClip(clip, 2f, clip.StartsWith("Rotate") || clip.EndsWith("Loop"), null);
		return anim;
	}

	public static ParticleEmitter Emitter(GameObject go, bool oneShot, float count, float energy, Vector3 velocity)
	{
		ParticleEmitter e = go.AddComponent<ParticleEmitter>();
		e.oneShot = oneShot;
		e.maxEmission = count;
		e.maxEnergy = energy;
		e.localVelocity = velocity;
		return e;
	}

	public static Transform[] Points(Transform parent, params Vector3[] localPositions)
	{
		Transform[] points = new Transform[localPositions.Length];
		for (int i = 0; i < points.Length; i++)
			points[i] = Obj("pos" + i, parent, localPositions[i]).transform;
		return points;
	}

	public static GameObject Prefab(GameObject go) { return Engine.Prefab(go); }
	public static Transform PrefabT(GameObject go) { return Engine.Prefab(go).transform; }
}
