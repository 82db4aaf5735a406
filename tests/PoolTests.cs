using UnityEngine;
using Xunit;

public class PoolTests
{
	// the pool makes each prefab ahead, hands out inactive copies, makes a "CanDestroy" extra when all are busy
	[Fact]
	public void PoolHandsOutCopiesAndTakesThemBack()
	{
		Play.Start();
		GameObject prefab = Prefabs.pickups[6];
		GameObject[] copies = new GameObject[4];
		// the pool holds four ready copies of this prefab, so a fifth request while all are out
		// gives the extra
		for (int i = 0; i < 4; i++)
		{
			copies[i] = ObjectBuffer.InstantiateObject(prefab, new Vector3(i, 0, 0), Quaternion.identity);
			Assert.True(copies[i].active);
			Assert.Equal("Gold(Clone)", copies[i].name);
		}
		GameObject extra = ObjectBuffer.InstantiateObject(prefab, Vector3.zero, Quaternion.identity);
		Assert.Equal("CanDestroy", extra.name);

		ObjectBuffer.DestroyBufferObject(copies[1]);
		Assert.False(copies[1].active);
		// a copy handed back is the next one handed out
		Assert.Same(copies[1], ObjectBuffer.InstantiateObject(prefab, Vector3.zero, Quaternion.identity));

		ObjectBuffer.DestroyBufferObject(extra);
		// the extra is destroyed rather than pooled, and Unity's == null is true once that frame
		// ends
		Host.Wait(0.1f);
		Assert.True(extra == null);
	}
}
