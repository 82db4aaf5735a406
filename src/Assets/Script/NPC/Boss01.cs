/*
 * Drives the first boss as a string state machine each running frame while its parent moves
 * forward. It cycles its animations, enabling its first fire pattern and its fire particles in
 * time windows. After death it grants a reward, wins the game, and falls until it explodes. Start
 * registers the boss in UIManager.npcBoss so homing missiles can target it.
 */
using UnityEngine;

//Boss01的逻辑
public class Boss01 : Boss
{
	public ParticleEmitter fireParticle;
	public Transform parent;
	Animation anima;
	// Use this for initialization
	void Start ()
	{
		Init ();
		anima = parent.animation;
		//设置其自身的状态为move01
		state = "move01";
		// Replaces the whole boss list with this single boss.
		UIManager.npcBoss = new Transform[]{thisTransform};
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			// While the player skill is active, the boss takes 50 damage every frame, until it
			// leaves layer 8 on death.
			if(PCManager.pcSkill)
			{
				if(thisTransform.gameObject.layer == 8)
				{
					ApplyDamage(50);
				}
			}
			
			//自身向前始终运动
			parent.Translate(Vector3.forward* Time.deltaTime *6,Space.World);
			//不同的状态对应不同的动作
			switch (state)
			{
			// Runs for one frame only. Switching to "destroy" makes the reward, the score and the
			// win call happen once.
			case "dead":
				if(reward)
				{
					ObjectBuffer.InstantiateObject(reward,Perspective(thisTransform.position),Quaternion.identity);
				}
				UIManager.AddScore(300);
				anima.Stop();
				fireParticle.emit = false;
				flower[0].enabled = false;
				UIManager.UIManagerScript.GameOver(UIManager.UISTATE.GameWin);
				state = "destroy";
				break;
			case "destroy":
				Fall();
				// The boss keeps falling until its height drops below 30, then explodes and
				// removes itself.
				if(thisTransform.position.y < 30)
				{
					//生成爆炸效果
					if(explosion)
					{
						Instantiate(explosion,explosionPos.position,Quaternion.identity);
					}
					//销毁自身
					Destroy(gameObject);
				}
				break;
			case "waitDestroy":
				//速度降为20
				thisTransform.Rotate(Vector3.right* Time.deltaTime *20);
				//缓慢下坠，形成栽落下来的动作
				thisTransform.Translate(thisTransform.forward* Time.deltaTime *10,Space.World);
				// Every frame below height 10 spawns another explosion, and nothing in this state
				// removes the boss.
				if(thisTransform.position.y < 10)
				{
					if(explosion)
					{
						Instantiate(explosion,explosionPos.position,Quaternion.identity);
					}
				}
			break;
			// The "move" states each start one animation and switch straight to the matching
			// "anima" state, so they last a single frame.
			case "move01":
				//执行动作idle
				anima.Play("idle");
				//进入anima01状态
				state = "anima01";
				break;
			case "move02":
				anima.Play("idle0");
				state = "anima02";
				fireParticle.emit = false;
				break;
			case "move03":
				// The idle1 animation plays at half speed, so it runs twice as long.
				anima["idle1"].speed = 0.5f;
				anima.Play("idle1");
				state = "anima03";
				// The fire pattern is switched off here, so it only fires in the anima01 and
				// anima02 windows.
				flower[0].enabled = false;
				break;
			case "anima01":
				//在设定的时间内执行子弹发射
				t += Time.deltaTime;
				// The state moves on once at least one second has passed and the animation has
				// stopped. The firing window is reached only if the animation is still playing by
				// then.
				if(t >= 1 && !anima.IsPlaying("idle"))
				{
					t = 0;
					state = "move02";
				}
				// Fire is enabled while 4 < t < 6 and stays on until move03 or death disables it.
				if((t > 4 && t < 6))
				{
					flower[0].enabled = true;
				}
				break;
			case "anima02":
				t += Time.deltaTime;
				if(t >= 1 && !anima.IsPlaying("idle0"))
				{
					t = 0;
					// After anima02 the cycle goes to move03, then to anima03, and back to move02,
					// so move01 and anima01 run once.
					state = "move03";
				}
				if((t > 3 && t < 5))
				{
					flower[0].enabled = true;
				}
				break;
			case "anima03":
				//执行完idle1后，进入move02状态
				t += Time.deltaTime;
				if(t >= 1 && !anima.IsPlaying("idle1"))
				{
					t = 0;
					state = "move02";
				}
				if((t > 2 && t < 4))
				{
					// Fire particles turn on between 2 and 4 seconds, and move02 turns them off.
					fireParticle.emit = true;
				}
				break;
			}
		}
	}
	
	//下坠的力的大小
	float g;
	//下坠函数
	void Fall()
	{
		// g rises by one per frame up to 10, so the fall speeds up over the first ten frames and
		// then holds steady.
		if(g < 10)
		{
			g ++;
		}
		thisTransform.Translate(-Vector3.up* g *Time.deltaTime,Space.World);
		thisTransform.Rotate(thisTransform.forward,Time.deltaTime*180,Space.World);
		thisTransform.Translate(thisTransform.forward* 10 *Time.deltaTime,Space.World);
		// The last rotation pitches the boss around its level right axis, which tips the nose as
		// it drops.
		thisTransform.Rotate(Quaternion.Euler(thisTransform.eulerAngles.x,thisTransform.eulerAngles.y,0) 
				* -Vector3.right,Time.deltaTime*-30,Space.World);
	}
}
