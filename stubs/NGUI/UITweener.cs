// Stand-in for NGUI (the UI kit the menus were made with), written for this project from what its scripts
// call: tweens that play forward when enabled, play back on Toggle, run on real time, and at their end
// disable themselves and send callWhenFinished to eventReceiver. Not NGUI's own code.
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	float direction = 1f;

	void Update()
	{
		float delta = UpdateRealTimeDelta();
		factor = Mathf.Clamp01(factor + direction * (duration > 0 ? delta / duration : 1f));
		Sample(factor);
		if ((direction > 0 && factor >= 1f) || (direction < 0 && factor <= 0f))
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Sample(float f)
	{
		if (method == Method.EaseIn)
			f = f * f;
		else if (method == Method.EaseOut)
			f = 1f - (1f - f) * (1f - f);
		else if (method == Method.EaseInOut)
			f = f * f * (3f - 2f * f);
		OnUpdate(f);
	}

	protected abstract void OnUpdate(float f);

	// plays toward the end that it is not at
	public void Toggle()
	{
		direction = factor > 0f ? -1f : 1f;
		enabled = true;
	}

	protected void Play(float from)
	{
		factor = from;
		direction = 1f;
		enabled = true;
	}
}
