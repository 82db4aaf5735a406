/*
 * Shows the level-failed panel over a frozen game and routes its buttons. Start pauses time, locks
 * input and tweens the panel in. ButtonMessage records the pressed button in curButton and tweens
 * the panel out, and AnimaFinish then restarts the level, returns to the main menu or revives the
 * player based on curButton. The ad revive first goes through SDK.ShowAd, which is handed this
 * object so ShowAdFinish can start the outgoing tween. OnDestroy lifts the pause and the input
 * lock on every exit.
 */
using UnityEngine;
using System.Collections;


public class GameFail : IgnoreTimeScale
{
		public UITweener[] tween;
		public UILabel timerLabel;
		public UILabel goldLabel;
		private int timer = 10;
		private string curButton;
		float t;
		AsyncOperation async;
		
		void Start ()
		{
				SDK.ShowAd(0, null);
				// The label shows the fixed revive price, the same 500 that ButtonMessage checks.
				goldLabel.text = "c500";
				curButton = "init";
				Time.timeScale = 0f;
				
				UIManager.isClickButton = true;
				for (int i = 0; i < tween.Length; i++) {
						tween [i].Toggle ();
				}
		}		
		private void AnimaFinish ()
		{
				// "init" means the intro tween has ended, so input is unlocked. Any other value
				// names the button that started the outgoing tween.
				switch (curButton) {
				case "init":
            			UIManager.isClickButton = false;
						gameObject.audio.Play ();
						break;
				case "Restart":
						StartCoroutine (Restart ());

						break;
				case "Return":
						StartCoroutine (Return ());
						break;
				case "adResurgence":
				case "Resurgence":
						// Destroying the panel runs OnDestroy, which sets timeScale back to 1
						// before play resumes with the player reborn on one life.
						Destroy (gameObject);
						UIManager.UIManagerScript.uiState = UIManager.UISTATE.GameRun;
						PCManager.PCManagerScript.pcState = PCManager.PCSTATE.birth;
                        PCManager.life = 1;
						break;
        }
        curButton = string.Empty;
		}

        void OnDestroy()
        {
            Time.timeScale = 1f;
            UIManager.isClickButton = false;
        }

		void Update ()
		{
		}
		
		public void ShowAdFinish ()
		{
				gameObject.audio.Stop ();
				UIManager.isClickButton = true;
				for (int i = 0; i < tween.Length; i++) {
						tween [i].Toggle ();
				}
		}
		
	
		private void ButtonMessage (string name)
		{
				if (UIManager.isClickButton) {
						return;
				}	
				curButton = name;
				switch (name) {
				case "Return":
					SDK.ShowAd(0, null);
						gameObject.audio.Stop ();
						UIManager.isClickButton = true;
						for (int i = 0; i < tween.Length; i++) {
								tween [i].Toggle ();
						}
						break;
				case "Resurgence":
						gameObject.audio.Stop ();
						// The panel leaves only when LessGold(500) returns true. Otherwise input
						// stays open and another button can be chosen.
						if (UIManager.LessGold (500)) {
								UIManager.isClickButton = true;
								for (int i = 0; i < tween.Length; i++) {
										tween [i].Toggle ();
								}
						}
						break;
				case "adResurgence":
						SDK.ShowAd (1,gameObject);
						break;
				}
		}
		 IEnumerator Restart ()
		{

				// Level IDs are zero-based while scene names are one-based, so curLevelID 2 loads
				// "GameScene03".
				async = Application.LoadLevelAsync ("GameScene0" + (UIManager.curLevelID+1).ToString ());
				yield return async;
				// The old HUD is removed only after the new scene has finished loading, and then
				// the menu is switched back to GameRun.
				Destroy (UIManager.UIManagerScript.uiParent.FindChild ("GameRun(Clone)").gameObject);
				Destroy (gameObject);
				UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.GameRun);

		}
		 IEnumerator Return ()
		{
				
				async = Application.LoadLevelAsync ("Null");
				yield return async;
				Destroy (UIManager.UIManagerScript.uiParent.FindChild ("GameRun(Clone)").gameObject);
				Destroy (gameObject);
				UIManager.uiAnimaObj.SetActiveRecursively (true);
				Transform cameraTran = GameObject.FindGameObjectWithTag ("uiAnimaCameraTag").transform;
				cameraTran.position = new Vector3 (-342.4666f, -303.0403f, -1037.841f);
				cameraTran.rotation = Quaternion.Euler (334.1082f, 9.640488f, 4.180994f);
				UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.MainMenu);
				
		}
}
