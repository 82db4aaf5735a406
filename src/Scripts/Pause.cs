/*
 * Pause menu. Start freezes time, enables the panel tweens, locks input and shows an ad. A button
 * press locks input and records curButton. Setting opens its menu directly. Every other name
 * toggles the tweens, and AnimaFinish then continues play, reloads the level or returns to the
 * main menu. OnDestroy restores timeScale and input.
 */
using UnityEngine;
using System.Collections;

public class Pause : MonoBehaviour
{
		
		public TweenTransform[] anima;
		private string curButton;

		AsyncOperation async;
	
		void Start ()
		{
				Time.timeScale = 0;
				for (int i =0; i < anima.Length; i++) {
						anima [i].enabled = true;
				}
				UIManager.isClickButton = true;
				curButton = "init";

				SDK.ShowAd (0,null);

		}
		void OnDestroy ()
		{
				Time.timeScale = 1;
				UIManager.isClickButton = false;
		}
		private void AnimaFinish ()
		{
				
				switch (curButton) {
				case "Continue":

						// Resuming sets the state field directly. Destroying the panel then runs
						// OnDestroy, which sets timeScale back to 1.
						UIManager.UIManagerScript.uiState = UIManager.UISTATE.GameRun;
						Destroy (gameObject);
						break;
				case "Restart":
						StartCoroutine (Restart ());
						break;
				case "Return":

						StartCoroutine (Return ());
						break;
				case "init":
						UIManager.isClickButton = false;
						break;
				}	
				curButton = string.Empty;
		}
		 void ButtonMessage (string name)
		{
				if (UIManager.isClickButton)
						return;
				UIManager.isClickButton = true;	
				curButton = name;
				if (curButton == "Setting") {
						
						UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.GameSetting);
				} else {
						for (int i = 0; i < anima.Length; i++) {
								anima [i].Toggle ();
						}
				}
		}
		 IEnumerator Restart ()
		{
		
				// Scenes use the same one-based naming as elsewhere: curLevelID 0 loads
				// "GameScene01".
				async = Application.LoadLevelAsync ("GameScene0" + (UIManager.curLevelID+1).ToString ());
				yield return async;
				Destroy (UIManager.UIManagerScript.uiParent.FindChild ("GameRun(Clone)").gameObject);
				Destroy (gameObject);
				UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.GameRun);

		}
		 IEnumerator Return ()
		{
				
				async = Application.LoadLevelAsync ("Null");
				yield return async;
				// The HUD clone is removed after the "Null" scene loads. Then the menu camera is
				// put back at a fixed pose.
				Destroy (UIManager.UIManagerScript.uiParent.FindChild ("GameRun(Clone)").gameObject);
				Destroy (gameObject);
				UIManager.uiAnimaObj.SetActiveRecursively (true);
				Transform cameraTran = GameObject.FindGameObjectWithTag ("uiAnimaCameraTag").transform;
				cameraTran.position = new Vector3 (-342.4666f, -303.0403f, -1037.841f);
				cameraTran.rotation = Quaternion.Euler (334.1082f, 9.640488f, 4.180994f);
				UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.MainMenu);
				
		}
}
