/*
 * Drives the in-game HUD. Each frame it compares cached life, gold, score and blood values with
 * the shared counters on PCManager and UIManager, and it rewrites a label only when a value has
 * changed. Blood is drawn as a dial rotation that eases toward its target over about a second. The
 * skill button runs a cooldown shown as a draining sprite fill. Pause and Skill presses arrive
 * through ButtonMessage.
 */
using UnityEngine;

public class GameRun : MonoBehaviour
{
		public UILabel lifeLabel;
		public Transform bloodObj;
		public UILabel goldLabel;
		public UILabel scoreLabel;
		public UISprite skillSprite;
		public Transform skillObj;
		private int curLife;
		private int curBlood;
		private int curGold;
		private int curScore;
		private bool skillOK = true;
		
		private float bloodZ;
		private float end_bloodz;
		private float v;
		/// <summary>
		/// 0 means idle, 1 means the dial is turning up and 2 means it is turning down.
		/// </summary>
		private int chackState = 0;
		void Awake ()
		{
				PCManager.life = 1;
		}
		void Start ()
		{
				UIManager.UIManagerScript.PlayMusic (Random.Range (1, 4));
				UIManager.UIManagerScript.Init ();
				UIManager.isClickButton = false;
				curBlood = PCManager.blood;
				// The angle grows as blood falls: blood 100 gives 0 degrees, and blood 40 gives
				// 60/100*270 = 162.
				bloodObj.eulerAngles = new Vector3 (0, 0, (100 - curBlood) / 100f * 270);
				curGold = UIManager.golds;
				curScore = UIManager.score;
        goldLabel.text = curGold.ToString();
        scoreLabel.text = curScore.ToString();
				curLife = PCManager.life;
				lifeLabel.text = curLife.ToString ();
				skillSprite.fillAmount = 0f;
							SDK.ShowAd (2,null);
		}
		
		void Update ()
		{
				Blood ();
				Skill ();
				if (curLife != PCManager.life) {
						curLife = PCManager.life;
						lifeLabel.text = curLife.ToString ();
				}
				
				if (curGold != UIManager.golds) {
						curGold = UIManager.golds;
            goldLabel.text = curGold.ToString();
				}
				if (curScore != UIManager.score) {
						curScore = UIManager.score;
            scoreLabel.text = curScore.ToString();
				}
		}
		void OnDestroy ()
		{
						SDK.CloseAd ();
		
		}
		void Skill ()
		{
				if (!skillOK) {
						// The fill drops by 0.01 per second of scaled time, so a full cooldown
						// lasts 100 seconds and stops while timeScale is 0.
						skillSprite.fillAmount -= Time.deltaTime * 0.01f;
						skillObj.eulerAngles = new Vector3 (0, 0, skillSprite.fillAmount * 360 + 90);
						if (skillSprite.fillAmount <= 0) {
								skillOK = true;
						}		
				}
		}
		void Blood ()
		{
				if (curBlood != PCManager.blood) {
						curBlood = PCManager.blood;
						end_bloodz = (100 - curBlood) / 100f * 270f;
						bloodZ = bloodObj.eulerAngles.z;
						if (bloodZ < 0) {
								bloodZ = 360 - bloodZ;
						}
						// Blood below zero would push the target past 270 degrees (blood -10 gives
						// 297), so the target is capped.
						if (end_bloodz > 270) {
								end_bloodz = 270;
						}
						if (bloodZ <= end_bloodz) {
								chackState = 1;
								// The speed equals the whole gap, so the dial covers any change in
								// about one second. Going from 0 to 162, it turns 162 degrees per
								// second.
								v = end_bloodz - bloodZ;
						} else {
								chackState = 2;
								v = bloodZ - end_bloodz;
						
						}		
						
				}
				
				
				switch (chackState) {
				case 1:
						bloodZ += Time.deltaTime * v;
						if (bloodZ >= end_bloodz) {
								bloodZ = end_bloodz;
								chackState = 0;
						}
						bloodObj.eulerAngles = new Vector3 (0, 0, bloodZ);
						break;
				case 2:
						bloodZ -= Time.deltaTime * v;
						if (bloodZ <= end_bloodz) {
								bloodZ = end_bloodz;
								chackState = 0;
						}
						bloodObj.eulerAngles = new Vector3 (0, 0, bloodZ);
						break;
				}
		}
		
		void ButtonMessage (string name)
		{
				if (UIManager.isClickButton)
						return;
				switch (name) {
				case "Pause":
						UIManager.isClickButton = true;
						UIManager.UIManagerScript.UpdateMenu (UIManager.UISTATE.GamePause);
						break;
				case "Skill":
					SDK.ShowAd(0, null);
						// The ad call runs on every Skill press, but the skill itself fires only
						// once the cooldown has ended.
						if (skillOK) {
								skillOK = false;

								skillSprite.fillAmount = 1f;

								PCManager.PCManagerScript.Skill ();

						}		
						break;
			}
		}
}
