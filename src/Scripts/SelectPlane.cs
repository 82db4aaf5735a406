/*
 * Runs the plane selection menu. Input is blocked from Start until the opening slide ends. A Plane
 * button selects that plane if it is unlocked, Next opens level selection at once, and Return
 * slides the menu back and opens the main menu once the slide finishes.
 */
using UnityEngine;

public class SelectPlane : MonoBehaviour
{
		public UITweener[] anima;
		private string curButton;

		void Start ()
		{
				for (int i =0; i < anima.Length; i++) {
						anima [i].enabled = true;
				}
				UIManager.isClickButton = true;
		}
		
		private void AnimaFinish ()
		{
				switch (curButton) {
				case "Return":
						UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.MainMenu);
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
				switch (curButton) {
				case "Next":
						UIManager.isClickButton = true;
						UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.SelectLevels);
						break;
				case "Return":
						UIManager.isClickButton = true;
						for (int i = 0; i < anima.Length; i++) {
								anima [i].Toggle ();
						} 
						break;
				default:
						// Takes the text after "Plane", so "Plane2" gives 2; that index is looked
						// up in planeUnlock, where 1 means unlocked.
						int id = System.Int32.Parse (curButton.Substring (5));
						if (UIManager.planeUnlock [id] == 1) {
								PCManager.PCManagerScript.currentPC = id;
						} else {
								print ("Plane" + id + " is locked");
								UIManager.UIManagerScript.UpdateTip ("locked");
						}
						break;
				}
		}
}
