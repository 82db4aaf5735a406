/*
 * Runs a multi-stage boss that moves down the screen in steps and exposes a new group of obj parts
 * at each stop. During GameRun it drifts forward in world space every frame. Each move state backs
 * it up until its screen y falls below a fraction of screen height: 0.9, 0.7, 0.5, 0.3, then 0.
 * The next shoot state arms flower entries, puts those parts on layer 8 and rebuilds
 * UIManager.npcBoss, and it ends once the parts read layer 0. MyDead switches off the flower and
 * rotation linked to a named part.
 */
using UnityEngine;
using System.Collections;

public class Boss07 : Boss
{
	public Transform[] ep; 
	public Transform axi;
	public GameObject[] obj;

	public Animation[] anima;
	void Start()
	{
		Init();
		state = "move1";
	}
	
	/// <summary>
	/// Five names map to fixed flower indices, and four of them also stop a rotation clip. Any
	/// other name is parsed as an int and used directly as a flower index, so a name that is not
	/// numeric makes int.Parse throw FormatException.
	/// </summary>
	void MyDead(string name)
	{
		if(name== "BOSS07_16")
		{
			anima[0].Stop("Rotate01");
			flower[0].enabled = false;
		}else if(name== "BOSS07_15")
		{
			anima[1].Stop("Rotate02");
			flower[1].enabled = false;
		}else if(name== "BOSS07_04")
		{			
			flower[17].enabled = false;
		}else if(name== "BOSS07_03")
		{
			anima[2].Stop("Rotate02");
			flower[18].enabled = false;
		}else if(name== "BOSS07_02")
		{
			anima[3].Stop("Rotate02");
			flower[19].enabled = false;
		}else{
			flower[int.Parse(name)].enabled = false;
		}
	}
	void Update()
	{		
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			thisTransform.Translate(Vector3.forward *Time.deltaTime * 6, Space.World);
			switch(state)
			{
			case "move1":		
				// Lerp by Time.deltaTime only approaches y = 60, so the check against 64 below is
				// what moves the state on.
				UIManager.UIManagerScript.control.position = new Vector3(UIManager.UIManagerScript.control.position.x, Mathf.Lerp(UIManager.UIManagerScript.control.position.y, 60, Time.deltaTime), UIManager.UIManagerScript.control.position.z);				
				if(UIManager.UIManagerScript.control.position.y < 64)
				{
					state = "move2";
				}
				break;
			case "move2":				
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y  >= Screen.height * 0.9f)
				{
					thisTransform.Translate(Vector3.back * Time.deltaTime * 20);
				}else{				
					// npcBoss is replaced by a new array at each stage, so it lists only the parts
					// of the current stage.
					UIManager.npcBoss = new Transform[2];					
					UIManager.npcBoss[0] = obj[0].transform;
					UIManager.npcBoss[1] = obj[1].transform;					
					state = "shoot1";
					obj[0].layer = 8;
					obj[1].layer = 8;
					anima[0].Play("Rotate01");
					anima[1].Play("Rotate02");
					flower[0].enabled = true;
					flower[1].enabled = true;					
				}
				break;
			case "shoot1":	
				// t runs a 6-second cycle. Up to 4 s the guns fire, from 4 to 6 s both flowers are
				// off, and past 6 s t resets and only guns whose part is still on layer 8 restart.
				// For example, t = 4.5 disables both, and t = 6.02 re-arms the survivors.
				t += Time.deltaTime;
				if(t > 6)
				{
					t = 0;
					if(obj[0].layer == 8)
					{	
						flower[0].enabled = true;
						anima[0].Play("Rotate01");
					}
						
					if(obj[1].layer == 8)
					{							
						anima[1].Play("Rotate02");
						flower[1].enabled = true;
					}
				}else if(t > 4)
				{							
					flower[0].enabled = false;
					flower[1].enabled = false;
				}

				// This check runs every frame regardless of the timer, so the stage ends as soon
				// as both parts read 0. Clearing t lets shoot5 start its own cycle from zero.
				if(obj[0].layer == 0 && obj[1].layer == 0)
				{
					t = 0;
					state = "move3";
				}
				break;
			case "move3":				
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y  >= Screen.height * 0.7f)
				{
					thisTransform.Translate(Vector3.back * Time.deltaTime * 10);
				}else{
					state = "shoot2";
					// Indices 2 to 6 cover five parts, matching the five npcBoss slots filled
					// below.
					for(int i=2;i<7;i++)
						flower[i].enabled = true;
					
					for(int i=2;i<7;i++)
						obj[i].layer = 8;
					
					UIManager.npcBoss = new Transform[5];
					UIManager.npcBoss[0] = obj[2].transform;
					UIManager.npcBoss[1] = obj[3].transform;					
					UIManager.npcBoss[2] = obj[4].transform;					
					UIManager.npcBoss[3] = obj[5].transform;					
					UIManager.npcBoss[4] = obj[6].transform;
				}
				break;
			case "shoot2":
				// Returning leaves Update entirely while any of the five parts is not on layer 0,
				// so the state advances only once all of them read 0.
				for(int i=2;i<7;i++)
					if(obj[i].layer != 0)
						return ;
				
				state = "move4";	
				break;
			case "move4":				
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y  >= Screen.height * 0.5f)
				{
					thisTransform.Translate(Vector3.back * Time.deltaTime * 10);
				}else{											
					state = "shoot3";
					for(int i=7;i<15;i++)
						flower[i].enabled = true;					
					
					UIManager.npcBoss = new Transform[8];
					UIManager.npcBoss[0] = obj[7].transform;					
					UIManager.npcBoss[1] = obj[8].transform;					
					UIManager.npcBoss[2] = obj[9].transform;					
					UIManager.npcBoss[3] = obj[10].transform;					
					UIManager.npcBoss[4] = obj[11].transform;					
					UIManager.npcBoss[5] = obj[12].transform;					
					UIManager.npcBoss[6] = obj[13].transform;						
					UIManager.npcBoss[7] = obj[14].transform;					
					for(int i=7;i<15;i++)
						obj[i].layer = 8;
				}
				break;
			case "shoot3":
				for(int i=7;i<15;i++)
					if(obj[i].layer != 0)
						return ;
				
				state = "move5";
				break;
			case "move5":				
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y >= Screen.height * 0.3f)
				{
					thisTransform.Translate(Vector3.back * Time.deltaTime * 10);
				}else{											
					state = "shoot4";
					obj[15].layer = 8;
					obj[16].layer = 8;
					obj[17].layer = 8;
					flower[15].enabled = true;
					flower[16].enabled = true;
					flower[17].enabled = true;
					UIManager.npcBoss = new Transform[3];
					UIManager.npcBoss[0] = obj[15].transform;					
					UIManager.npcBoss[1] = obj[16].transform;					
					UIManager.npcBoss[2] = obj[17].transform;
				}
				break;
			case "shoot4":
				// Only obj[17] aims: GunRotate turns axi toward the player while that part is not
				// on layer 0. Moving on needs all three parts at 0.
				if(obj[17].layer != 0)
				{					
					GunRotate();															
				}

				if(obj[15].layer == 0 && obj[16].layer == 0 && obj[17].layer == 0)
				{
					state = "move6";	
				}
				break;			
			case "move6":				
				// Screen y stays at or above 0 while the boss projects on or above the bottom
				// edge, so it backs up until it falls below the screen.
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y >= Screen.height * 0f)
				{
					thisTransform.Translate(Vector3.back * Time.deltaTime * 10);
				}else{											
					state = "shoot5";
					obj[18].layer = 8;
					obj[19].layer = 8;
					anima[2].Play("Rotate01");
					anima[3].Play("Rotate02");
					flower[18].enabled = true;
					flower[19].enabled = true;
					UIManager.npcBoss = new Transform[2];
					UIManager.npcBoss[0] = obj[18].transform;					
					UIManager.npcBoss[1] = obj[19].transform;					
				}
				break;
			// This uses the same 6-second fire and pause cycle as shoot1, applied to parts 18 and
			// 19.
			case "shoot5":				
				t += Time.deltaTime;
				if(t > 6)
				{
					t = 0;
					if(obj[18].layer == 8)
					{	
						flower[18].enabled = true;
						anima[2].Play("Rotate01");
					}
						
					if(obj[19].layer == 8)
					{							
						anima[3].Play("Rotate02");
						flower[19].enabled = true;
					}
				}else if(t > 4)
				{							
					flower[18].enabled = false;
					flower[19].enabled = false;
				}		
				
				// The win, reward, score and explosions happen once here. After that, dead only
				// slides the hull forward at 10 units per second on top of the drift.
				if(obj[18].layer == 0 && obj[19].layer == 0)
				{
					t = 0;
					UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);
					if(reward)				
						ObjectBuffer.InstantiateObject(reward,Perspective(thisTransform.position),Quaternion.identity);
					UIManager.AddScore(300);
					state = "dead";
					StartCoroutine(Explosion());
				}
				break;
			case "dead":
				thisTransform.Translate(Vector3.forward * Time.deltaTime * 10);
				break;
			}		
		}
	}
	/// <summary>
	/// Spawns explosion at each ep point in order, 0.2 s apart. With 5 points, one pass takes 1 s.
	/// </summary>
	IEnumerator Explosion()
	{
		for(int i=0;i<ep.Length;i++)
		{
			Instantiate(explosion, ep[i].position, ep[i].rotation);			
			yield return new WaitForSeconds(0.2f);
		}
		// Starting itself again after the last point makes the explosions keep cycling through ep
		// while this component runs coroutines.
		StartCoroutine(Explosion());
	}
	public void GunRotate()
	{						
		if(PCManager.PCManagerScript.pcState != PCManager.PCSTATE.death)
		{	
			// Aims from the position Perspective returns for axi toward the player. Only the yaw
			// of that look rotation is kept, and a Slerp factor of deltaTime*3 turns axi part of
			// the way each frame. Nothing moves while the player state is death.
			Quaternion q = Quaternion.LookRotation(
				PCManager.PCManagerScript.pcObj.position-Perspective(axi.position));
			axi.rotation = Quaternion.Slerp(axi.rotation, 
				Quaternion.Euler(0, q.eulerAngles.y, 0), Time.deltaTime*3);	
		}
	}	
}
