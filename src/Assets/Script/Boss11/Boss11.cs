/*
 * Runs a boss as a string-keyed state machine that advances only while the UI is in GameRun. It
 * waits in "move" until its screen position falls low enough. It then loops shoot1 → shoot2 →
 * shoot3, putting obj[0] on layer 8 as a target for three seconds of each cycle. Part deaths
 * arrive through MyDead. After the boss dies it scores, declares a win and fades out before it is
 * destroyed.
 */
using UnityEngine;

public class Boss11 : Boss
{
	public GameObject lightObj;
	public Transform[] axi;
	public GameObject[] obj;
	Animation anima;
	float amount;
	void Start()
	{
		mat[2].SetFloat("_Amount",0);
		Init();
		anima=animation;
		state="move";
	}
	/// <summary>
	/// Receives the name of a destroyed part. Any other name is ignored, so other parts can die
	/// without ending the fight.
	/// </summary>
	void MyDead(string name)
	{
		if(name=="BOSS11_06")
		{
			state="dead";
			for(int i=1;i<5;i++)
			{
				flower[i].enabled=false;
			}
			for(int i=0;i<myRender.Length;i++)
			{
				myRender[i].material=mat[2];
			}
			anima.Stop();
			Instantiate(explosion,Perspective(explosionPos.position),Quaternion.identity);
		}
	}
	void Update () 
	{
		if(UIManager.UIManagerScript.uiState==UIManager.UISTATE.GameRun)
		{
			switch(state)
			{
				case "move":
				// Example: on a 1080-pixel screen this fires once the boss projects at y ≤ 432,
				// and the control's speed is then zeroed.
				if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y<=Screen.height*0.4f)
				{
					state="shoot1";
					for(int i=1;i<5;i++)
					{
						flower[i].enabled=true;
					}
					UIManager.UIManagerScript.controlScript.moveSpeed=0;
					anima.Play("idle");
				}
				break;
				case "shoot1":
				if(!anima.IsPlaying("idle"))
				{
					flower[0].enabled=true;
					obj[0].layer=8;
					state="shoot2";
					UIManager.npcBoss=new Transform[1] {obj[0].transform};
				}
				break;
				case "shoot2":
				t+=Time.deltaTime;
				if(t>3)
				{
					t=0;
					anima.Play("idle0");
					flower[0].enabled=false;
					obj[0].layer=0;
					UIManager.npcBoss=new Transform[0] {};
					state="shoot3";
				}
				// obj[0] spins at 80°/s only during its layer-8 window, the same window in which
				// it is listed in UIManager.npcBoss.
				if(obj[0].layer==8)
				{
					axi[0].Rotate(Vector3.up*Time.deltaTime*80);
				}
				break;
				case "shoot3":
				if(!anima.IsPlaying("idle0"))
				{
					t+=Time.deltaTime;
					if(t>3)
					{
						t=0;
						state="shoot1";
						anima.Play("idle");
					}
				}
				break;
				case "dead":
				lightObj.SetActiveRecursively(false);
				if(reward)
				{
					ObjectBuffer.InstantiateObject(reward,Perspective(thisTransform.position),Quaternion.identity);
				}
				UIManager.AddScore(300);
				UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);
				Invoke("WaitDestroy",1);
				// "dead1" has no case, so the boss idles until WaitDestroy fires one second later.
				state="dead1";
				break;
				case "waitDestroy":
				// At 0.1 per second, _Amount on mat[2] climbs from 0 to 1 in about ten seconds,
				// and then the object is destroyed.
				amount+=Time.deltaTime*0.1f;
				if(amount>1)
				{
					amount=1;
					Destroy(gameObject);
				}
				mat[2].SetFloat("_Amount",amount);
				break;
			}
		}
	}
	void WaitDestroy()
	{
		state="waitDestroy";
	}
}
