/*
 * Runs a boss whose four parts must fall before its core becomes the target. During GameRun it
 * drifts forward in world space every frame and backs up until it projects below 75% of screen
 * height. It then arms flower 0 to 3 and puts obj 0 to 3 on layer 8. MyDead counts losses and
 * escalates from the third one on.
 */
using UnityEngine;

public class Boss05 : Boss
{
	public GameObject[] obj;
	public Transform[] rotationAxis;
	int deadNum;

	void Start()
	{
		Init();
		state = "move1";
	}

	void MyDead(string name)
	{
		// deadNum never resets. The third call arms flower[4]. The fourth and any later call make
		// the boss the only npcBoss entry, put it on layer 8 and set flower[4].intervalTime to 2.
		deadNum++;
		if(deadNum >= 4)
		{
			UIManager.npcBoss = new Transform[1];
			UIManager.npcBoss[0] = thisTransform;
			thisTransform.gameObject.layer = 8;
			
			flower[4].intervalTime = 2;
		}else if(deadNum >= 3)
		{			
			flower[4].enabled = true;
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
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y  >= Screen.height * 0.75f)
				{
					thisTransform.Translate(Vector3.back * Time.deltaTime * 15);
				}else{
					state = "move2";
					
					UIManager.npcBoss = new Transform[4];					
					UIManager.npcBoss[0] = flower[0].transform;
					UIManager.npcBoss[1] = flower[1].transform;					
					UIManager.npcBoss[2] = flower[2].transform;					
					UIManager.npcBoss[3] = flower[3].transform;
					flower[0].enabled = true;					
					flower[1].enabled = true;					
					flower[2].enabled = true;					
					flower[3].enabled = true;
					obj[0].layer = 8;
					obj[1].layer = 8;
					obj[2].layer = 8;
					obj[3].layer = 8;
				}
				Move2();
				break;
			case "move2":
				Move2();	
				break;
			case "dead":									
				if(reward)				
					ObjectBuffer.InstantiateObject(reward,Perspective(thisTransform.position),Quaternion.identity);
				UIManager.AddScore(300);					
				UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);
				state = "waitDestroy";
				break;
			case "waitDestroy":
				flower[4].enabled = false;
				thisTransform.Translate(Vector3.down * Time.deltaTime * 6);
				break;
			}		
		}
	}
	void Move2()
	{
		rotationAxis[0].Rotate(Vector3.down * Time.deltaTime * 15);
		// PingPong(Time.time*5, 24) - 12 swings the z tilt between -12 and 12 degrees. For
		// example, at Time.time = 6, PingPong(30, 24) is 18, giving a tilt of 6 degrees.
		thisTransform.rotation = Quaternion.Euler(0,0,Mathf.PingPong(Time.time*5, 24)-12);
	} 

} 
