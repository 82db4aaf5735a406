/*
 * Spins a loading indicator. On the first frame that input is unlocked, it locks input and either
 * loads the next level or, after the ninth level, returns to the main menu.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
		public Transform load;
		AsyncOperation async;
		void Start ()
		{
				
		}
		
		void Update ()
		{
				load.Rotate (-Vector3.forward * Time.deltaTime * 500f);
				if (!UIManager.isClickButton) {
						UIManager.isClickButton = true;
		
						// curLevelID is zero-based, so a value of 9 or more has no scene after
						// "GameScene09". For example, curLevelID 3 loads "GameScene04".
						if (UIManager.curLevelID+1 > 9) {
								StartCoroutine (Return ());
						} else {
								StartCoroutine (Load ());
						}
				}
		}
		
		 IEnumerator Load ()
		{
				async = Application.LoadLevelAsync ("GameScene0" + (UIManager.curLevelID+1).ToString ());
				yield return async;
				// Init runs once the level scene is in place, before the switch to GameRun.
				UIManager.UIManagerScript.Init ();
				Destroy (gameObject);
				UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.GameRun);
				
		}
		 IEnumerator Return ()
		{
				async = Application.LoadLevelAsync ("Null");
				yield return async;
				Destroy (gameObject);
				UIManager.uiAnimaObj.SetActiveRecursively (true);
				Transform cameraTran = GameObject.FindGameObjectWithTag ("uiAnimaCameraTag").transform;
				cameraTran.position = new Vector3 (-342.4666f, -303.0403f, -1037.841f);
				cameraTran.rotation = Quaternion.Euler (334.1082f, 9.640488f, 4.180994f);
				UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.MainMenu);
				
		}
}
