/*
 * Runs the settings menu. Start plays its tweens in and blocks button input until the slide ends.
 * Music flips UIManager.playMusic, and Return plays the tweens back; once they finish, the menu
 * restores the previous UI state and destroys itself.
 */
using UnityEngine;

public class GameSetting : MonoBehaviour
{
		
		public TweenTransform[] anima;
		private string curButton;
	
		void Start ()
		{
				for (int i =0; i < anima.Length; i++) {
						anima [i].enabled = true;
				}
				UIManager.isClickButton = true;
				curButton = "init";
		}
		private void AnimaFinish ()
		{
				
				switch (curButton) {
				case "Return":
						UIManager.UIManagerScript.uiState = UIManager.UIManagerScript.preUIState;
						Destroy (gameObject);
						break;
				}	
				// Runs after every finished slide, including the opening one, so that slide is
				// what re-enables input.
				curButton = string.Empty;
				UIManager.isClickButton = false;
		}
		 void ButtonMessage (string name)
		{
				if (UIManager.isClickButton)
						return;
				curButton = name;
				if (curButton == "Music") {
						UIManager.playMusic = !UIManager.playMusic;
						UIManager.UIManagerScript.PlayMusic (-1);
				} else if (curButton == "Return") {
						UIManager.isClickButton = true;	
						for (int i = 0; i < anima.Length; i++) {
								anima [i].Toggle ();
						}
				}
		}
}
