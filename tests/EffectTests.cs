using UnityEngine;
using Xunit;

public class EffectTests
{
	// an explosion spawns its delayed parts (whose PlayMusic plays their clip) and destroys itself after
	// the longest part; sounds play only while music is on
	[Fact]
	public void ExplosionSpawnsPartsAndGoes()
	{
		Play.Start();
		Object.Instantiate(Prefabs.explosion, Vector3.zero, Quaternion.identity);
		Host.Wait(0.1f);
		// The parts are delayed: one exists at 0.1 s and two by 0.5 s. The explosion itself is
		// gone by 2 s.
		Assert.Equal(1, Engine.Live().FindAll(o => o.name == "ExplosionPart(Clone)").Count);
		Assert.Same(Prefabs.sound, NGUITools.soundSource.clip);
		Host.Wait(0.4f);
		Assert.Equal(2, Engine.Live().FindAll(o => o.name == "ExplosionPart(Clone)").Count);
		Assert.NotNull(Engine.Live().Find(o => o.name == "Explosion(Clone)"));
		Host.Wait(1.5f);
		Assert.Null(Engine.Live().Find(o => o.name == "Explosion(Clone)"));

		UIManager.playMusic = false;
		// The clip is cleared, so a null clip afterwards proves that no sound was played with
		// music off.
		NGUITools.soundSource.clip = null;
		Object.Instantiate(Prefabs.explosion, Vector3.zero, Quaternion.identity);
		Host.Wait(0.5f);
		Assert.Null(NGUITools.soundSource.clip);
	}

	// MySprite builds a quad mesh for its atlas sprite on the level preview, then removes itself
	[Fact]
	public void PreviewSpriteBuildsItsQuad()
	{
		Play.Start();
		Host.Click("Start");
		Host.Wait(1);
		Host.Click("Next");
		Host.Wait(1.5f);
		GameObject pic = GameObject.FindGameObjectWithTag("Levels");
		Mesh mesh = pic.GetComponent<MeshFilter>().mesh;
		Assert.Equal(4, mesh.vertices.Length);
		Assert.Equal(new Vector2(0.5f, 0.25f).x, mesh.uv[3].x);
		Assert.Equal(new Vector3(1.8f, 1, 0.9f), pic.transform.localScale);
		// MySprite removes itself once the quad is built, so it is absent here.
		Assert.Null(pic.GetComponent<MySprite>());
	}
}
