/*
 * Shows the level-cleared panel over a frozen game. Start pauses time, unlocks and saves the next
 * level, and tweens the panel in. Once AnimaFinish sees "init" it unlocks input, and from then on
 * ChangeEnemy counts the per-type tallies up toward UIManager.enemyNum in real time. Return and
 * Next tween the panel out. AnimaFinish then loads the "Null" scene and switches either to the
 * main menu or to the Loading state, which loads the next level. OnDestroy lifts the pause and the
 * input lock.
 */
using UnityEngine;
using System.Collections;

public class GameWin : IgnoreTimeScale
{
		public UITweener[] tween;
		public UILabel scoreLabel;
		public UILabel goldLabel;
		public UISprite[] enemySprite;
		public UISprite[] xSprite;
		public UILabel[] enemeLabel;
		private string curButton;
		float t;
		AsyncOperation async;
		private int[] curEnemyNum = new int[6];
		
		void Start ()
		{
				SDK.ShowAd (0,null);
				scoreLabel.text = UIManager.score.ToString ();
				goldLabel.text = "c" + UIManager.golds.ToString ();
				curButton = "init";
				Time.timeScale = 0f;
				
				UIManager.isClickButton = true;
				for (int i = 0; i < tween.Length; i++) {
						tween [i].Toggle ();
				}
				// The level pointer moves on before the save, so finishing index 2 unlocks and
				// selects index 3.
				UIManager.curLevelID ++;
				UIManager.levelUnlock [UIManager.curLevelID] = 1;
				UIManager.UIManagerScript.SaveData ();
		}
		
		void Update ()
		{
				scoreLabel.text = UIManager.score.ToString ();
				goldLabel.text = "c" + UIManager.golds.ToString ();
				ChangeEnemy ();
		}
		void ChangeEnemy ()
		{
				if (!UIManager.isClickButton) {
						// This uses the real-time delta because timeScale is 0, which keeps
						// Time.deltaTime at zero.
						t += UpdateRealTimeDelta ();
						if (t > 0.05f) {
								t = 0;
								// Every 0.05 s, each of the six tallies that is still short rises
								// by one, so a count of 10 takes half a second.
								for (int i = 0; i < 6; i++) {
										if (curEnemyNum [i] < UIManager.enemyNum [i]) {
												curEnemyNum [i]++;
										}
								}
						}
						// enemeLabel must hold at most six entries, the size of curEnemyNum.
						for (int i = 0; i < enemeLabel.Length; i++) {
								enemeLabel [i].text = curEnemyNum [i].ToString ();
						}
						
						for (int i = 0; i < 6; i++) {
								if (curEnemyNum [i] < UIManager.enemyNum [i]) {
										return;
								}
						}
						// This is reached only when all six tallies match their targets.
						audio.Stop();
				}
		}
		
		private void AnimaFinish ()
		{
				switch (curButton) {
				case "init":
					audio.Play();
						UIManager.isClickButton = false;
						break;
				case "Return":
						StartCoroutine (Return ());
						break;
				case "Next":
						// Next goes through the Loading state, which reads the curLevelID that
						// Start already incremented.
						StartCoroutine (Load ());
						break;
				}	
				curButton = string.Empty;
		}
        void OnDestroy()
        {
            Time.timeScale = 1f;
            UIManager.isClickButton = false;
        }
		IEnumerator Load ()
		{
				async = Application.LoadLevelAsync ("Null");
				
				yield return async;	
				Destroy (UIManager.UIManagerScript.uiParent.FindChild ("GameRun(Clone)").gameObject);
				Destroy (gameObject);
				UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.Loading);
				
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
		
		void ButtonMessage (string name)
		{
				if (UIManager.isClickButton) {
						return;
				}
				curButton = name;
				// Any name locks input here, before the switch runs.
				UIManager.isClickButton = true;	
				switch (name) {
				case "Return":
					SDK.ShowAd (0,null);
						gameObject.audio.Stop ();
						for (int i = 0; i < tween.Length; i++) {
								tween [i].Toggle ();
						}
						break;
				case "Next":
						gameObject.audio.Stop ();
						for (int i = 0; i < tween.Length; i++) {
								tween [i].Toggle ();
						}
						break;
				}
		}
}
