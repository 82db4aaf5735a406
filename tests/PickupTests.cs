using UnityEngine;
using Xunit;

public class PickupTests
{
	static void Drop(int type)
	{
		// dropped 4 units ahead of the player so it has to fly in, then given a second to arrive
		// and apply
		ObjectBuffer.InstantiateObject(Prefabs.pickups[type], PCManager.PCManagerScript.pcObj.position + new Vector3(0, 0, 4), Quaternion.identity);
		Host.Wait(1);
	}

	static int Count(string name)
	{
		return Engine.Live().FindAll(o => o.name == name && o.activeInHierarchy).Count;
	}

	// a pickup near the player flies to it and gives blood (at most 100), fire up (at most 3), fire type,
	// gold; a text effect shows and removes itself at the end of its clip
	[Fact]
	public void PickupsFlyToThePlayerAndApply()
	{
		Play.Level(1);
		PCManager pcm = PCManager.PCManagerScript;
		// starting at 50, the first blood pickup gives 80 and the second reaches the cap of 100
		PCManager.blood = 50;
		Drop(0);
		Assert.Equal(80, PCManager.blood);
		Assert.Equal(1, UIManager.UIManagerScript.texEffectsParent.childCount);
		Drop(1);
		Assert.Equal(100, PCManager.blood);
		// one more second lets the text effects reach the end of their clips and remove themselves
		Host.Wait(1);
		Assert.Equal(0, UIManager.UIManagerScript.texEffectsParent.childCount);
		int golds = UIManager.golds;
		Drop(6);
		Assert.Equal(golds + 10, UIManager.golds);
		// four fire ups from the start test the cap of 3
		for (int i = 0; i < 4; i++)
			Drop(3);
		Assert.Equal(3, pcm.pc[pcm.currentPC].fireLevel);
		Drop(2);
		Assert.Equal(0, pcm.pc[pcm.currentPC].fireType);
		// a taken fire type leaves no active copy behind
		Assert.Equal(0, Count("FireType(Clone)"));
	}

	// two wingmen fade in beside the player, fire with its fire type for 10 s, then fade out and go; a fire
	// type taken meanwhile cuts short neither the fade in nor the going
	[Fact]
	public void WingmenFadeInFireAndGo()
	{
		Play.Level(1);
		PCManager pcm = PCManager.PCManagerScript;
		Material mat = pcm.pc[pcm.currentPC].winmanMat;
		pcm.Wingman01(1);
		Host.Wait(1);
		Assert.Equal(2, Count("Wingman01(Clone)"));
		Assert.InRange(mat.GetFloat("_Amount"), 0.01f, 0.99f);
		pcm.SetType(0);
		Host.Wait(1.5f);
		Assert.Equal(0f, mat.GetFloat("_Amount"));
		PlaneCtrl wingman = Engine.Live().Find(o => o.name == "Wingman01(Clone)").GetComponent<PlaneCtrl>();
		Assert.True(wingman.fireType[0].fire02[0].enabled);
		Host.Wait(10);
		Assert.False(wingman.fireType[0].fire02[0].enabled);
		pcm.SetType(0);
		Host.Wait(2.5f);
		Assert.Equal(0, Count("Wingman01(Clone)"));
	}
}
