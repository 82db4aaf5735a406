/*
 * Runs the main menu. Start sets the lighting and music, finds and caches the shared UI animation
 * object, plays its loop, starts the intro tweens and locks input. AnimaFinish unlocks input after
 * any tween ends. After the Start button's outgoing tween, it also opens plane selection and
 * removes this menu.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
		public UITweener[] anima;
		private string curButton;
		private bool chackAnima;
		private Animation uiAnima;

		
		void Start ()
		{
				RenderSettings.ambientLight = new Color (0.64f, 0.64f, 0.64f, 1f);
				UIManager.UIManagerScript.PlayMusic (0);
				if (UIManager.uiAnimaObj == null) {
						UIManager.uiAnimaObj = GameObject.FindGameObjectWithTag ("UIAnimaTag");
				}
				uiAnima = UIManager.uiAnimaObj.GetComponent<Animation> ();
				for (int i =0; i < anima.Length; i++) {
						anima [i].enabled = true;
				}
				uiAnima.CrossFade ("MainMenuLoop");
				UIManager.isClickButton = true;
		}
		
		private void AnimaFinish ()
		{

				switch (curButton) {
				case "Start":
						UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.SelectPlane);
						Destroy (gameObject);
						break;
				}	
				curButton = string.Empty;
				UIManager.isClickButton = false;
		}
		
		 void ButtonMessage (string name)
		{
				if (UIManager.isClickButton)
						return;
				curButton = name;
				// Setting opens its menu without a tween. Start must wait for AnimaFinish to
				// complete. Quit leaves input unlocked.
				if (curButton == "Setting") {
						UIManager.isClickButton = true;		
						UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.GameSetting);
				} else if (curButton == "Start") {
						UIManager.isClickButton = true;
						for (int i = 0; i < anima.Length; i++) {
								anima [i].Toggle ();
						} 
				}  else if (curButton == "Quit") {
						UIManager.UIManagerScript.QuitGame ();
				} 
		}

}
