using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static int Active(string name)
	{
		return Engine.Live().FindAll(o => o.name == name && o.activeInHierarchy).Count;
	}

	static bool AllOn(FlowerAttribute[] launchers, bool on)
	{
		foreach (FlowerAttribute f in launchers)
			if (f.enabled != on)
				return false;
		return true;
	}

	// the plane is born under the Control below the screen, flies in while invincible, then shoots and follows the finger
	[Fact]
	public void PlaneFliesInShootsAndFollowsTheFinger()
	{
		Play.Level(1);
		PCManager pcm = PCManager.PCManagerScript;
		Assert.Same(UIManager.UIManagerScript.control, pcm.pcObj.parent);
		Assert.Equal(PCManager.PCSTATE.shoot, pcm.pcState);
		Assert.True(pcm.pcObj.GetComponent<PlaneCtrl>().enabled);
		Assert.True(Active("PCBullet01(Clone)") > 0);

		Camera cam = UIManager.UIManagerScript.gameCamera;
		// the screen x before the drag; the touch at (420, 300) held for a second should pull the
		// plane more than 100 pixels right
		float x = cam.WorldToScreenPoint(pcm.pcObj.position).x;
		Input.SetTouch(420, 300, TouchPhase.Moved);
		Host.Wait(1);
		Input.Release();
		Assert.True(cam.WorldToScreenPoint(pcm.pcObj.position).x > x + 100);
	}

	// the fire level and type pick which launchers of PlaneCtrl.fireType fire
	[Fact]
	public void FireLevelAndTypePickTheLaunchers()
	{
		Play.Level(1);
		PCManager pcm = PCManager.PCManagerScript;
		// after two fire ups, type 2 fires its fire03 launchers, while its fire01 and type 0's
		// fire03 stay off
		pcm.FireUp();
		pcm.FireUp();
		pcm.SetType(2);
		Host.Wait(0.5f);
		PlaneCtrl ctrl = pcm.pcObj.GetComponent<PlaneCtrl>();
		Assert.True(AllOn(ctrl.fireType[2].fire03, true));
		Assert.True(AllOn(ctrl.fireType[2].fire01, false) && AllOn(ctrl.fireType[0].fire03, false));
		Host.Wait(1);
		// either bullet name counts as a shot from these launchers
		Assert.True(Active("PCBullet03(Clone)") + Active("PCBullet01Split(Clone)") > 0);
	}

	// a homing missile waits at its launcher, then turns to the nearest enemy; a straight bullet that
	// leaves the screen goes back to the pool
	[Fact]
	public void MissileSeeksTheNearestEnemyAndBulletsReturn()
	{
		Play.QuietLevel(1);
		PCManager pcm = PCManager.PCManagerScript;
		// a straight bullet from the pool, made before the enemy so it can be seen leaving the
		// screen
		GameObject bullet = ObjectBuffer.InstantiateObject(Prefabs.bullet01, pcm.pcObj.position, Quaternion.identity);
		// placed 9 to the side and 10 ahead, so the missile has to turn to reach it
		NpcPlane01 plane = Play.Plane(new Vector3(9, 0, 10));
		pcm.SetType(1);
		Host.Wait(0.3f);
		Transform launcher = pcm.pcObj.GetComponent<PlaneCtrl>().fireType[1].fire01[0].transform;
		GameObject missile = Engine.Live().Find(o => o.name == "PCBullet02(Clone)" && o.activeInHierarchy);
		// still within 0.5 units of its launcher after 0.3 s shows that it waits
		Assert.True(Vector3.Distance(launcher.position, missile.transform.position) < 0.5f);
		Host.Wait(1);
		Assert.False(bullet.active);
		Host.Wait(2);
		// the test expects layer 0 once the missile has reached the plane
		Assert.Equal(0, plane.gameObject.layer);
	}
}
