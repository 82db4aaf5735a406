/*
 * Button behaviour shared by the menus. Pressing scales tweenTarget up by 10% over 0.1 s and plays
 * the click sound, and releasing scales it back. Clicking calls functionName on sendTarget with
 * this object's name, which is how ButtonMessage receives names like "Return". Presses and clicks
 * are ignored while isClickButton is set.
 */
using UnityEngine;

/// <summary>
/// Sends a message to the remote object when the button is clicked.
/// </summary>

public class MyUIButton : MonoBehaviour
{

  
	public Transform sendTarget;
	public string functionName;
	public Transform tweenTarget;
	public AudioClip audioClip;
	private Vector3 mScale;
	private bool mStarted;
	

	void Start ()
	{

		if (!mStarted) {
			mStarted = true;
			if (tweenTarget != null) {
				mScale = tweenTarget.localScale;
			}
		}
	}
	void OnPress (bool isPressed)
	{
				// stopMove follows the press even while input is locked.
				UIManager.stopMove = isPressed;
				if (!UIManager.isClickButton) {
						if (isPressed) {
								
								// Start may not have run yet, so the original scale is captured
								// here.
								if (!mStarted) {
										Start ();
								}
								if (tweenTarget != null) {
										
										TweenScale tweenOff = TweenScale.Begin (tweenTarget.gameObject, 0.1f, mScale * 1.1f);
										tweenOff.method = UITweener.Method.EaseInOut;
								}
								if (audioClip && UIManager.playMusic) {
										
										NGUITools.PlaySound (audioClip, 1, 1);
								}
						} else {
				UIManager.stopMove = false;
								if (tweenTarget != null) {
										TweenScale tweenOff = TweenScale.Begin (tweenTarget.gameObject, 0.1f, mScale);
										tweenOff.method = UITweener.Method.EaseInOut;
								}
			
			
			
						}
				}
	}

	void OnClick ()
	{
				if (!UIManager.isClickButton) {
						Send ();
		}
	}
	void Send ()
	{
				UIManager.stopMove = false;
				if (enabled)
						sendTarget.SendMessage (functionName, gameObject.name, SendMessageOptions.DontRequireReceiver);

	}
	
	

}
