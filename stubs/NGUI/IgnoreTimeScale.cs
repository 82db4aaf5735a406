// Stand-in for NGUI (the UI kit the menus were made with), written for this project from what its scripts
// call: a script that measures real time, so that menus run while Time.timeScale is 0. Not NGUI's own code.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float lastTime = -1f;

	protected virtual void OnEnable() { lastTime = -1f; }

	// the unscaled time since its last call
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = lastTime < 0 ? 0f : now - lastTime;
		lastTime = now;
		return delta;
	}
}
