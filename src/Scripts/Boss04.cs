/*
 * Drives a boss fight as a string-keyed state machine that steps once per frame during GameRun. It
 * eases the shared control transform down and stops its movement once the boss is 60% up the
 * screen. It then arms the flower entries and puts the obj parts on layer 8, listing them in
 * UIManager.npcBoss. When no part is left on layer 8, the fight ends as a win.
 */
using UnityEngine;

public class Boss04 : Boss
{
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
			switch(state)
			{
			case "move":			
				// Lerp with factor Time.deltaTime closes only part of the gap to y = 50 each
				// frame, so the test against 54 below ends this state, not reaching 50.
				UIManager.UIManagerScript.control.position = new Vector3(UIManager.UIManagerScript.control.position.x, Mathf.Lerp(UIManager.UIManagerScript.control.position.y, 50, Time.deltaTime), UIManager.UIManagerScript.control.position.z);					
				
				if(UIManager.UIManagerScript.control.position.y < 54)
				{
					state = "move1";					
				}
				break;
			case "move1":		
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y <= Screen.height * 0.6f)
				{	
					UIManager.UIManagerScript.controlScript.moveSpeed = 0;
					state = "move2";
				}
				break;
			case "move2":
				thisTransform.Translate(Vector3.left * Time.deltaTime * 15);
				if(thisTransform.position.x > -10)
				{
					state = "shoot1";
					for(int i=0;i<flower.Length;i++)
						flower[i].enabled = true;	
					
					UIManager.npcBoss = new Transform[flower.Length];						
					for(int i=0;i<flower.Length;i++)
					{		
						UIManager.npcBoss[i] = obj[i].transform;
						obj[i].layer = 8;
					}
				}
				break;
			case "shoot1":
				for(int i=0;i<flower.Length;i++)
					if(obj[i].layer == 8)
						return ;
				
				UIManager.UIManagerScript.controlScript.moveSpeed = 6;
				UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);		
						
				if(reward)				
					ObjectBuffer.InstantiateObject(reward, Perspective(thisTransform.position),Quaternion.identity);		
				
				UIManager.AddScore(300);
				state = "dead";
				break;
			case "dead":
				thisTransform.Translate(Vector3.left * Time.deltaTime * 15);
				break;
			}		
		}
	}
}
