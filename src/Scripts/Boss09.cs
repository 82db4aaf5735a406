/*
 * Runs a boss that races ahead and then lets the player close in on it in stages. During GameRun
 * it drifts forward every frame, and in move it adds 30 units per second until its screen y
 * reaches 1.4 screen heights, above the top edge. Each later move state sets the control's
 * moveSpeed to 15 until the boss projects below 1.3, 1.1, then 0.9 screen heights. It then
 * restores 6 and arms the next pair of parts. Clearing the last pair ends the fight as a win.
 */
using UnityEngine;

public class Boss09 : Boss
{	
	public Transform[] axi;
	public GameObject[] obj;

	void Start()
	{
		Init();
		state = "move";
	}
	
	void MyDead(string name)
	{
		
	}
	void Update()
	{		
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			thisTransform.Translate(Vector3.forward *Time.deltaTime * 6, Space.World);
			switch(state)
			{
			case "move":				
				thisTransform.Translate(Vector3.forward *Time.deltaTime * 30, Space.World);
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y >= Screen.height * 1.4f)
				{
				
					state = "move1";
				}
				break;
			case "move1":
				// move1 lasts a single frame: it arms the first pair and switches to shoot1
				// unconditionally.
				flower[0].enabled = true;
				flower[1].enabled = true;
				obj[0].layer = 8;
				obj[1].layer = 8;
		
				
				UIManager.npcBoss = new Transform[2];
				UIManager.npcBoss[0] = obj[0].transform;				
				UIManager.npcBoss[1] = obj[1].transform;				
				state = "shoot1";

				break;
			case "shoot1":
				// Each gun spins at 100 degrees per second only while its part is on layer 8, and
				// the two spin in opposite directions.
				if(obj[0].layer == 8)
				{
					axi[0].Rotate(Vector3.up  * Time.deltaTime*100);
				}
				if(obj[1].layer == 8)
				{						
					axi[1].Rotate(-Vector3.up  * Time.deltaTime*100);
				}
				if(obj[0].layer == 0 && obj[1].layer == 0)
				{
					state = "move2";
				}
				break;
			case "move2":	
				
				// moveSpeed 15 is written every frame of this state. It is set back to 6 on the
				// frame the boss projects at or below 1.3 screen heights.
				UIManager.UIManagerScript.controlScript.moveSpeed =15;
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y <= Screen.height * 1.3f)
				{
					UIManager.UIManagerScript.controlScript.moveSpeed =6;
					// Three flowers are armed, but only obj 2 and 4 go on layer 8 and into
					// npcBoss. flower[3] is switched off when both of those read layer 0.
					flower[2].enabled = true;
					flower[4].enabled = true;
					flower[3].enabled = true;
					obj[2].layer = 8;
					obj[4].layer = 8;
					state = "shoot2";
					UIManager.npcBoss = new Transform[2];
					UIManager.npcBoss[0] = obj[2].transform;					
					UIManager.npcBoss[1] = obj[4].transform;
				}
				break;
			case "shoot2":		
				if(obj[2].layer == 8)
				{
					// Only obj[2] aims at the player; obj[4] does not turn in this stage.
					GunRotate(axi[2]);
				}
				if(obj[2].layer == 0 && obj[4].layer == 0)
				{
					flower[3].enabled = false;
					state = "move3";
				}
				break;
			case "move3":	
				UIManager.UIManagerScript.controlScript.moveSpeed =15;
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y <= Screen.height * 1.1f)
				{
					UIManager.UIManagerScript.controlScript.moveSpeed =6;
					flower[5].enabled = true;
					flower[6].enabled = true;
					flower[7].enabled = true;
					obj[5].layer = 8;
					obj[6].layer = 8;
					state = "shoot3";
					UIManager.npcBoss = new Transform[2];
					UIManager.npcBoss[0] = obj[5].transform;					
					UIManager.npcBoss[1] = obj[6].transform;					
				}
				break;
			case "shoot3":		
				// obj[5] tracks the player while obj[6] spins. flower[7] has no listed part and is
				// turned off when both read 0.
				if(obj[5].layer == 8)
				{
					GunRotate(axi[5]);
				}
				if(obj[6].layer == 8)
				{						
					axi[6].Rotate(Vector3.up  * Time.deltaTime*100);
				}
				if(obj[5].layer == 0 && obj[6].layer == 0)
				{
					flower[7].enabled = false;
					state = "move4";
				}
				break;
			case "move4":	
				// This stage speeds up the same way as move2, but stops at 0.9 screen heights.
				UIManager.UIManagerScript.controlScript.moveSpeed =15;
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y <= Screen.height * 0.9f)
				{
					UIManager.UIManagerScript.controlScript.moveSpeed =6;
					flower[8].enabled = true;
					flower[9].enabled = true;
					obj[8].layer = 8;
					obj[9].layer = 8;
					state = "shoot4";		
					UIManager.npcBoss = new Transform[2];
					UIManager.npcBoss[0] = obj[8].transform;					
					UIManager.npcBoss[1] = obj[9].transform;					
				}
				break;
			case "shoot4":		
				if(obj[8].layer == 8)
				{
					axi[8].Rotate(Vector3.up  * Time.deltaTime*100);
				}
				if(obj[9].layer == 8)
				{						
					axi[9].Rotate(-Vector3.up  * Time.deltaTime*100);
				}
				if(obj[8].layer == 0 && obj[9].layer == 0)
				{		
				
					// The reward, score and win run once, because the state becomes dead right
					// after.
					if(reward)				
						ObjectBuffer.InstantiateObject(reward,Perspective(thisTransform.position),Quaternion.identity);					
					UIManager.AddScore(300);					
					UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);
					state = "dead";
				}
				break;
			case "dead":
				// After death the boss moves forward 30 units per second in world space on top of
				// the 6-unit drift, pulling away from the player.
				thisTransform.Translate(Vector3.forward * Time.deltaTime * 30, Space.World);
				break;
			}				
		}
	}
	
	/// <summary>
	/// The parameter hides the axi array field, so the transform passed in is the one turned. It
	/// keeps only the yaw of the look rotation toward the player and Slerps part of the way each
	/// frame, and it does nothing while the player state is death.
	/// </summary>
	public void GunRotate(Transform axi)
	{						
		if(PCManager.PCManagerScript.pcState != PCManager.PCSTATE.death)
		{	
			Quaternion q = Quaternion.LookRotation(
				PCManager.PCManagerScript.pcObj.position-Perspective(axi.position));
			axi.rotation = Quaternion.Slerp(axi.rotation, 
				Quaternion.Euler(0, q.eulerAngles.y, 0), Time.deltaTime*3);	
		}
	}	
}
