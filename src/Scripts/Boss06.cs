/*
 * Runs a single-body boss that plays an entry clip, fires while its health ratio is checked, and
 * dissolves once dead. The parent transform carries it forward each frame, and the boss itself is
 * the only npcBoss entry from Start on.
 */
using UnityEngine;

public class Boss06 : Boss
{
	public ParticleEmitter[] emitter;

	public Transform parent;
	public Animation anim;
	int blood; 
	float amount = 0;
	 
	void Start()
	{
		// Starts _Amount at 0 so that waitDestroy ramps it up from 0.
		mat[2].SetFloat("_Amount", 0);
		Init();					
		blood = maxBlood;
		state = "move1";
		anim.Play("Boss06_01");		
		UIManager.npcBoss = new Transform[1];
		UIManager.npcBoss[0] = thisTransform;
	}
	
	void Update()
	{
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			parent.Translate(Vector3.forward *Time.deltaTime * 6, Space.World);
			switch(state)
			{
			case "move1":						
				// move1 waits for Boss06_01 to be playing and move2 waits for it to stop, so the
				// looping Boss06 clip and flower[0] start only after the entry clip has finished.
				if(anim.IsPlaying("Boss06_01"))
				{
					state = "move2";					
				}
				break;			
			case "move2":				
				if(!anim.IsPlaying("Boss06_01"))
				{		
					anim.Play("Boss06");
					flower[0].enabled = true;
					state = "shoot1";
				}
				break;
			case "shoot1":
				if((float)maxBlood/blood < 0.4f)
				{						
					flower[1].enabled = false;
				}else if((float)maxBlood/blood < 0.6f)
				{			
					flower[0].enabled = false;					
					flower[1].enabled = true;	
				}
				break;
			case "dead":	
				if(reward)				
					ObjectBuffer.InstantiateObject(reward,Perspective(thisTransform.position),Quaternion.identity);
				UIManager.AddScore(300);					
				UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);										
				anim.Stop();
				state = "waitDestroy";	
				emitter[0].emit = false;
				emitter[1].emit = false;
				break;
			case "waitDestroy":
				parent.Translate(Vector3.down * Time.deltaTime * 6, Space.World);
				// At 0.6 per second, _Amount on mat[2] climbs from 0 to 1 in about 1.7 seconds.
				// Past 1 it is clamped and the object is destroyed.
				amount += Time.deltaTime*0.6f;
				if(amount > 1)
				{
					amount = 1;
					Destroy(gameObject);
				}
				mat[2].SetFloat("_Amount", amount);
				break;
			}		
		}
	}
}
