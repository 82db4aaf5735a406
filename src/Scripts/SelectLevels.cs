/*
 * Level-selection screen. Start refreshes the flag, unlock and difficulty displays, then enables
 * the two panel tweens. When the intro ends, AnimaFinish hides the plane-selection scene and loads
 * a preview scene for the current level. Pressing a flag reloads that preview, and the difficulty
 * button cycles through 1 to 3. Return tweens back to plane selection, and Confirm hands over to
 * the Loading state. Input stays locked from Start until the first preview has loaded, which keeps
 * Return and Confirm from running before selectPlane is found.
 */
using UnityEngine;
using System.Collections;

public class SelectLevels : MonoBehaviour
{

		public UISprite[] facility;
		public Transform optionTrans;
		public TweenTransform[] panelTween;
		public UISprite[] flagSprite;
		public BoxCollider[] flagCollider;
		public UISprite[] arrowSprite;
		public UITexture levels;
		private string[] facilityName = new string[]{"easy", "common", "hard"};
		private float[] optionPos = new float[]{50f, 0f, -50f};
		private string curButton;
		int preLevel;
		AsyncOperation async;
		GameObject selectPlane;

		IEnumerator Start ()
		{
				levels.enabled = false;
				UIManager.isClickButton = true;
				curButton = "init";
				levelChange ();
				FlagChange ();
				ChangeFacility ();
				yield return new WaitForSeconds (0.1f);
				panelTween [0].enabled = true;
				panelTween [1].enabled = true;	
		}
		void ChangeFacility ()
		{
				for (int i = 0; i < 3; i++) {
						// gameFacilityValue is 1-based. A value of 2 selects index 1, shows
						// "common2" at the larger size and puts the marker at y 0.
						if (i == UIManager.gameFacilityValue - 1) {
								facility [i].ChangeSprite (facilityName [i] + 2, new Vector3 (87, 57, 1));
								optionTrans.localPosition = new Vector3 (-75, optionPos [i], 0);
						} else {
								facility [i].ChangeSprite (facilityName [i], new Vector3 (62, 32, 1));
						}
				}
		}
		void levelChange ()
		{
				for (int i = 0; i < flagCollider.Length; i++) {
						// Only 0 hides a flag and only 1 shows it; any other value leaves that
						// flag as it was. arrowSprite entries may be null, and flagSprite and
						// arrowSprite need at least as many entries as flagCollider.
						if (UIManager.levelUnlock [i] == 0) {
								flagSprite [i].enabled = false;
								flagCollider [i].enabled = false;
								if (arrowSprite [i] != null) {
										arrowSprite [i].enabled = false;
								}
						} else if (UIManager.levelUnlock [i] == 1) {
								flagSprite [i].enabled = true;
								flagCollider [i].enabled = true;
								if (arrowSprite [i] != null) {
										arrowSprite [i].enabled = true;
								}
						}
				}
		}
		void FlagChange ()
		{
				for (int i = 0; i < flagSprite.Length; i++) {

						// Index 8 is the last flag and uses a separate blue sprite pair. Returning
						// here means the loop never goes past it.
						if (i == 8) {

								if (UIManager.curLevelID == 8) {
										flagSprite [i].ChangeSprite ("blue1", new Vector3 (142, 152, 1));
								} else {
										flagSprite [i].ChangeSprite ("blue", new Vector3 (55, 64, 1));
								}
								return;
						}
						if (i == UIManager.curLevelID) {
						flagSprite [i].ChangeSprite ("xiaohongqiliang", new Vector3 (104, 124, 1));
						} else {
						flagSprite [i].ChangeSprite ("xiaohongqi", new Vector3 (55, 64, 1));
						}
				}
		}
		 IEnumerator Load ()
		{

				// Preview scenes use the same one-based naming: curLevelID 4 loads
				// "SelectLevel05".
				async = Application.LoadLevelAsync ("SelectLevel0" + (UIManager.curLevelID+1).ToString ());
				yield return async;
				UIManager.isClickButton = false;

				levels.enabled = true;
		}
		private void AnimaFinish ()
		{
				switch (curButton) {
				case "init":
						selectPlane = GameObject.FindGameObjectWithTag ("SelectPlaneTag");
						UIManager.uiAnimaObj.SetActiveRecursively (false);
						selectPlane.SetActiveRecursively (false);
						StartCoroutine (Load ());
						break;
				case"Return":
						Destroy (GameObject.FindGameObjectWithTag ("Control"));
						Destroy (GameObject.FindGameObjectWithTag ("Levels"));
						Destroy (gameObject);
						UIManager.isClickButton = false;
						break;
				case "Confirm":
						Destroy (gameObject);
						UIManager.isClickButton = false;
						break;
				}	
				curButton = string.Empty;
		}
		 void ButtonMessage (string name)
		{
				if (UIManager.isClickButton)
						return;	
				curButton = name;
				switch (curButton) {
				case "Return":
						
						UIManager.UIManagerScript.uiState = UIManager.UISTATE.SelectPlane;
						RenderSettings.ambientLight = new Color (0.64f, 0.64f, 0.64f, 1f);
						UIManager.isClickButton = true;
						UIManager.uiAnimaObj.SetActiveRecursively (true);
						selectPlane.SetActiveRecursively (true);
						panelTween [0].Toggle ();
						panelTween [1].Toggle ();
						break;
				case "Confirm":
						Destroy (selectPlane);
						UIManager.isClickButton = true;
						// Loading waits for input to unlock, which happens in AnimaFinish once
						// these tweens finish.
						UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.Loading);
						panelTween [0].Toggle ();
						panelTween [1].Toggle ();
						break;
				case "facility":
						UIManager.gameFacilityValue ++;
						if (UIManager.gameFacilityValue > 3) {
								UIManager.gameFacilityValue = 1;
						}
						ChangeFacility ();
						break;
				default:
						preLevel = UIManager.curLevelID;
					// Any other button name is read as a zero-based level index. A name that is
					// not a number makes Int32.Parse throw.
					UIManager.curLevelID = System.Int32.Parse (curButton);
						// Choosing the level that is already selected does nothing.
						if (preLevel != UIManager.curLevelID) {
								StartCoroutine (Load ());
								FlagChange ();
						}
				break;
				}
		}
}
