using UnityEngine;
using Xunit;

public class BulletTests
{
	// a Flower01 launcher fires PCBullet01 from the pool; its ray from the camera hits an NpcPlane01 on layer 8,
	// takes its blood (damage less the difficulty), then kills it: score +20, the enemy counted
	[Fact]
	public void StraightBulletsHitAndKillAPlane()
	{
		Play.QuietLevel(1);
		NpcPlane01 plane = Play.Plane(new Vector3(0, 0, 9));
		int score = UIManager.score;
		// maxBlood holds the plane's current blood. The loop waits up to 30 frames for the first
		// hit to lower it from 10.
		for (int i = 0; i < 30 && plane.maxBlood == 10; i++)
			Host.Wait(Engine.FrameTime);
		Assert.Equal(5, plane.maxBlood);
		Assert.Equal(8, plane.gameObject.layer);
		Host.Wait(1);
		Assert.Equal(score + 20, UIManager.score);
		Assert.Equal(1, UIManager.enemyNum[0]);
		Assert.Equal(0, plane.gameObject.layer);
	}

	// the difficulty is taken off a bullet's damage, but a bullet always does at least 1
	[Fact]
	public void DifficultyLowersDamageToAtLeastOne()
	{
		// At difficulty 3, bullet01 takes 3 blood (10 becomes 7). splitBullet would do less, but
		// still takes 1 (7 becomes 6).
		Play.QuietLevel(1, 3);
		NpcPlane01 plane = Play.Plane(new Vector3(9, 0, 8));
		// The bullet starts 2 units short of the plane, close enough to hit within 0.2 s.
		ObjectBuffer.InstantiateObject(Prefabs.bullet01, plane.transform.position - new Vector3(0, 0, 2), Quaternion.identity);
		Host.Wait(0.2f);
		Assert.Equal(7, plane.maxBlood);
		ObjectBuffer.InstantiateObject(Prefabs.splitBullet, plane.transform.position - new Vector3(0, 0, 2), Quaternion.identity);
		Host.Wait(0.2f);
		Assert.Equal(6, plane.maxBlood);
	}
}
