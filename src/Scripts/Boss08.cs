/*
 * Runs a boss that rises into place and then descends in stages, exposing one or two obj parts at
 * each stop. During GameRun it drifts forward in world space every frame. After the control
 * transform eases toward y = 60, the boss climbs to y = -2 and spins two guns, then backs down to
 * one half and then one fifth of screen height for the later stages. The last pair fires on a
 * 6-second cycle, and losing both ends the fight as a win with one pass of explosions.
 */
using UnityEngine;
using System.Collections;

public class Boss08 : Boss
{
	public Transform[] ep; 
	public Transform[] axi;
	public GameObject[] obj;

	public Animation[] anima;
	void Start()
	{
		Init();
		state = "move";
	}
	
	void MyDead(string name)
	{
		// Each of the two names stops the clip that shoot3 started on that animation, and any
		// other name is ignored. The flowers are not touched here; shoot3's timer only re-arms
		// them for parts still on layer 8.
		if(name== "BOSS08_03")
		{
			anima[0].Stop("Rotate02");
		}else if(name== "BOSS08_02")
		{
			anima[1].Stop("Rotate01");
		}
	}
	void Update()
	{		
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			thisTransform.Translate(Vector3.forward *Time.deltaTime * 6, Space.World);
			switch(state)
			{
			case "move":				
				UIManager.UIManagerScript.control.position = new Vector3(UIManager.UIManagerScript.control.position.x, Mathf.Lerp(UIManager.UIManagerScript.control.position.y, 60, Time.deltaTime), UIManager.UIManagerScript.control.position.z);				
				// Lerp by deltaTime never reaches 60, so the state changes once y drops under 64.
				if(UIManager.UIManagerScript.control.position.y < 64)
				{
					state = "move1";
				}				
				break;
			case "move1":				
				// The boss climbs at 10 units per second while its y is below -2. The first frame
				// at or above -2 arms the first pair.
				if(thisTransform.position.y < -2)
				{
					thisTransform.Translate(Vector3.up *Time.deltaTime * 10);
				}else{
					state = "shoot1";		
					flower[0].enabled = true;					
					flower[1].enabled = true;		
					obj[0].layer = 8;
					obj[1].layer = 8;					
					UIManager.npcBoss = new Transform[2];
					UIManager.npcBoss[0] = obj[0].transform;					
					UIManager.npcBoss[1] = obj[1].transform;					
				}
				break;
			case "shoot1":
				if(obj[0].layer == 8)
				{
					// Each gun spins at 100 degrees per second only while its part is on layer 8,
					// and the two spin in opposite directions.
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
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y >= Screen.height * 0.5f)
				{
					thisTransform.Translate(Vector3.back * Time.deltaTime * 18);
				}else{
					state = "shoot2";
					flower[2].enabled = true;
					obj[2].layer = 8;
					UIManager.npcBoss = new Transform[1];
					UIManager.npcBoss[0] = obj[2].transform;
				}
				break;
			case "shoot2":		
				if(obj[2].layer == 0)
				{
					state = "move3";
				}
				break;
			case "move3":				
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y  >= Screen.height * 0.2f)
				{
					thisTransform.Translate(Vector3.back * Time.deltaTime * 18);
				}else{											
					state = "shoot3";
					flower[3].enabled = true;
					flower[4].enabled = true;
					anima[0].Play("Rotate02");
					anima[1].Play("Rotate01");
					obj[3].layer = 8;
					obj[4].layer = 8;
					UIManager.npcBoss = new Transform[2];
					UIManager.npcBoss[0] = obj[3].transform;					
					UIManager.npcBoss[1] = obj[4].transform;					
				}
				break;
			case "shoot3":	
				// t cycles every 6 s. Flowers 3 and 4 fire up to 4 s, pause from 4 to 6 s, and
				// re-arm past 6 s only for parts still on layer 8. For example, t = 5 turns both
				// off.
				t += Time.deltaTime;
				if(t > 6)
				{
					t = 0;
					if(obj[3].layer == 8)
					{	
						flower[3].enabled = true;
						anima[0].Play("Rotate02");
					}
						
					if(obj[4].layer == 8)
					{							
						anima[1].Play("Rotate01");
						flower[4].enabled = true;
					}
				}else if(t > 4)
				{							
					flower[3].enabled = false;
					flower[4].enabled = false;
				}
				// Once both parts read 0, the win, score, reward and explosions run a single time
				// because the state leaves shoot3.
				if(obj[3].layer == 0 && obj[4].layer == 0)
				{	
					UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);					
					state = "dead";
					UIManager.AddScore(300);					
					if(reward)				
						ObjectBuffer.InstantiateObject(reward,Perspective(thisTransform.position),Quaternion.identity);					
					StartCoroutine(Explosion());	
				}
				break;
			case "dead":
				// After death the hull moves forward 15 and down 5 units per second in local
				// space, in addition to the world-space drift.
				thisTransform.Translate(Vector3.forward * Time.deltaTime * 15);
				thisTransform.Translate(Vector3.down * Time.deltaTime * 5);
				break;
			}				
		}
	}
	/// <summary>
	/// Spawns explosion at each ep point, 0.2 s apart, then ends, so the explosions play once.
	/// </summary>
	IEnumerator Explosion()
	{
		for(int i=0;i<ep.Length;i++)
		{
			Instantiate(explosion, ep[i].position, ep[i].rotation);			
			yield return new WaitForSeconds(0.2f);
		}
	}
}
