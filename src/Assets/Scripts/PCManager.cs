/*
 * Runs the player's plane: spawning it, flying it onto the screen, arming the chosen weapon
 * chains, tracking static blood and lives, and respawning or ending the game on death. Weapon
 * changes only record the new level or type and set initShoot, so the next Update disables every
 * chain and enables the chosen one. A timed pair of wingmen follows the plane in LateUpdate
 * through string states that fade in, fire, count down, cease fire and fade out.
 */
using UnityEngine;

/// <summary>
/// Per-plane settings picked by currentPC; fireLevel (0 to 3) and fireType (0 to 2) change at run
/// time.
/// </summary>
[System.Serializable]
public class PC
{
	// 我的飞机
	public Transform PCPrefab;
	
	// 当前开火等级
	public int fireLevel;
	
	// 当前开火类型
	public int fireType;
	
	// 技能打开时的预设
	public GameObject PCSkillPrefab;

	// 僚机
	public Transform Wingman;
	
	// 僚机的材质
	public Material winmanMat;

	// PC属性
	public float fireAtt;
	
	public float dodgeAtt;
	
	public float armorAtt;
}

public class PCManager : MonoBehaviour 
{
	public enum PCSTATE
	{
		birth = 0,
		invincible = 3,
		initShoot = 1,
		shoot = 4,
		death = 2,
		deathWait = 5
	}
	
	public PC[] pc;
	
	public GameObject exp;

	[HideInInspector]
	public int currentPC;
	
	// PC对象
	[HideInInspector]
	public Transform pcObj;
	
	// 技能
	public static bool pcSkill = false;

	// PC状态
	[HideInInspector]
	public PCSTATE pcState;

	private PlaneCtrl pcCtrl;
	
	private int currentBlood;
	
	void Awake()
	{
		// Static instance read by enemies and UI; set in Awake so it exists before any Update uses
		// it.
		PCManagerScript = this;
		
		blood = 100;
	}

	// 飞机的命数
	public static int life;
	
	// 飞机的血
	public static int blood;
	
	// 当前的技能
	private GameObject skill;
	
	// 僚机计时
	private float WingmanTime;
	
	// 僚机的类型
	private int wingmanType;
	
	// 僚机的状态
	private string wingmanState;

	// 僚机可以动了
	private float amount;
	
	private Transform[] wingmanObj = new Transform[2];
	
	private PlaneCtrl[] wingmanCtrl = new PlaneCtrl[2];
	
	public static PCManager PCManagerScript;

	public void PCApplyDamage(int Damage)
	{
		// Damage is ignored once death is entered, so several hits in one frame cost only one
		// life.
		if(pcState == PCManager.PCSTATE.death || pcState == PCManager.PCSTATE.deathWait)
		{
			return;	
		}
		
		if(blood > 0)
		{
			blood -= Damage;
			
			pcCtrl.Flash();
		}
		if(blood <= 0)
		{
			// Clamped to 0; Update carries out the death on its next run.
			blood = 0;
			pcState = PCManager.PCSTATE.death;
		}
	}

	/// <summary>
	/// Capped at 100: 90 + 25 gives 100.
	/// </summary>
	public static void AddBlood(int Blood)
	{
		blood += Blood;
		
		if(blood > 100)
		{
			blood = 100;	
		}
	}
	
	void Update() 
	{
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			switch(pcState)
			{
				case PCSTATE.birth:
					// Spawned 30 units below and 20 behind the control transform and parented to
					// it, so it follows that transform.
					pcObj = Instantiate(pc[currentPC].PCPrefab, new Vector3(UIManager.UIManagerScript.control.position.x,UIManager.UIManagerScript.control.position.y - 30, UIManager.UIManagerScript.control.position.z - 20),Quaternion.identity) as Transform;
					pcObj.parent = UIManager.UIManagerScript.control;
					
					pcCtrl = pcObj.GetComponent<PlaneCtrl>();
					
					pcState = PCSTATE.invincible;

					blood = 100;
				break;
				
				case PCSTATE.invincible :
				
					// Flies forward at 15 units per second until its screen y passes 30% of screen
					// height, above 216 pixels on a 720 high screen.
					if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(pcObj.position).y  <= Screen.height * 0.3f)
					{
						pcObj.Translate(Vector3.forward * Time.deltaTime * 15);
					}
					else
					{
						pcState = PCSTATE.initShoot;
					}
				break;

				// 设置开火状态 满级开火
				case PCSTATE.initShoot:
				
					if(!pcCtrl.enabled)
					{
						pcCtrl.enabled = true;
					}
					
					// Every chain goes off first, so only the one for the current level and type
					// stays on.
					CloseFire(pcCtrl);
					
					ChangeFireLevel(pcCtrl, pc[currentPC].fireLevel, pc[currentPC].fireType);

					pcState = PCSTATE.shoot;
				break;

				case PCSTATE.death:
					// Death lasts one frame, always leaving for birth or deathWait, so each death
					// costs one life.
					life--;
					
					if(life <= 0 )
					{
						life = 0;
						
						UIManager.UIManagerScript.GameOver( UIManager.UISTATE.GameFail );

						pcState = PCSTATE.deathWait;
					}
					else
					{
						pcState = PCSTATE.birth;
					}

					Instantiate(exp, pcObj.position, Quaternion.identity);
					
					Destroy(pcObj.gameObject);
				break;				
			}
		}
    }
	
	void LateUpdate()
	{
		Wingman();
	}

	// 关闭火焰
	void CloseFire(PlaneCtrl ctrl)
	{
		if(ctrl == null)
		{
			return;
		}

		// Expects at least three FireType entries on every PlaneCtrl, one per fire type.
		for(int i = 0; i < 3; i++)
		{
			for(int j = 0; j < ctrl.fireType[i].fire01.Length; j++)
			{
				ctrl.fireType[i].fire01[j].enabled = false;		
			}
			
			for(int j = 0; j < ctrl.fireType[i].fire02.Length; j++)
			{
				ctrl.fireType[i].fire02[j].enabled = false;		
			}
			
			for(int j = 0; j < ctrl.fireType[i].fire03.Length; j++)
			{
				ctrl.fireType[i].fire03[j].enabled = false;		
			}
			
			for(int j = 0; j < ctrl.fireType[i].fire04.Length; j++)
			{
				ctrl.fireType[i].fire04[j].enabled = false;		
			}	
		}
	}

	// 开火级别
	void ChangeFireLevel(PlaneCtrl ctrl, int level, int type)
	{
		if(ctrl == null)
		{
			return;
		}
		
		// Level 0 to 3 picks fire01 to fire04 of the type; any other level enables nothing.
		if(level == 0)
		{
			for(int i = 0; i < ctrl.fireType[type].fire01.Length; i++)
			{
				if(!ctrl.fireType[type].fire01[i].enabled)
				{
					ctrl.fireType[type].fire01[i].enabled = true;
				}			
			}
		}
		else if(level == 1)
		{

			
			for(int i = 0; i < ctrl.fireType[type].fire02.Length; i++)
			{
				if(!ctrl.fireType[type].fire02[i].enabled)
				{
					ctrl.fireType[type].fire02[i].enabled = true;
				}	
			}
		}
		else if(level == 2)
		{
			for(int i = 0; i < ctrl.fireType[type].fire03.Length; i++)
			{	
				if(!ctrl.fireType[type].fire03[i].enabled)
				{
					ctrl.fireType[type].fire03[i].enabled = true;
				}	
			}
		}
		else if(level == 3)
		{

			for(int i = 0; i < ctrl.fireType[type].fire04.Length; i++)
			{
				if(!ctrl.fireType[type].fire04[i].enabled)
				{
					ctrl.fireType[type].fire04[i].enabled = true;
				}	
			}
		}
	}
	
	// 开火等级变化 火力升满
	public void FireFull()
	{
		if(pc[currentPC].fireLevel != 3)
		{
			pc[currentPC].fireLevel = 3;

			pcState = PCSTATE.initShoot;	
		}
	}
	
	public void FireUp()
	{
		if(pc[currentPC].fireLevel < 3)
		{
			pc[currentPC].fireLevel++;
			
			pcState = PCSTATE.initShoot;	
		}
	}
	
	public void FireDown()
	{
		if(pc[currentPC].fireLevel > 0)
		{
			pc[currentPC].fireLevel--;
			
			pcState = PCSTATE.initShoot;	
		}
	}
	
	public void SetType(int i)
	{
		pc[currentPC].fireType = i;
		
		pcState = PCSTATE.initShoot;	
		
		// Wingmen already firing go back to shoot so they re-arm with the new type.
		if(wingmanState == "wait")
			wingmanState = "shoot";
	}
	
	// 火力类型加
	public void TypeUp()
	{
		if(pc[currentPC].fireType < 2)
		{
			pc[currentPC].fireType++;
			
			pcState = PCSTATE.initShoot;	

			if(wingmanState == "wait")
				wingmanState = "shoot";
		}
	}
	
	// 火力类型减
	public void TypeDown()
	{
		if(pc[currentPC].fireType > 0)
		{
			pc[currentPC].fireType--;
			
			pcState = PCSTATE.initShoot;	
			
			if(wingmanState == "wait")
				wingmanState = "shoot";
		}
	}
	
	// 大招
	public void Skill()
	{
		// One skill object is kept and reused; the prefab's own position serves as an offset from
		// the control transform.
		if(skill == null)
		{
			skill = Instantiate(pc[currentPC].PCSkillPrefab, UIManager.UIManagerScript.control.position + pc[currentPC].PCSkillPrefab.transform.position, Quaternion.identity) as GameObject;
		}
		else
		{
			skill.transform.position = UIManager.UIManagerScript.control.position + pc[currentPC].PCSkillPrefab.transform.position;
			skill.SetActiveRecursively(true);
		}
	}
	
	// 僚机
	public void Wingman01(int type)
	{
		// 动作设置
		if(WingmanTime <= 0)
		{
			// A new 10 second timer and type are taken only after the last ran out, so calls while
			// wingmen are active change neither.
			WingmanTime = 10;
			
			wingmanType = type;
		}
		
		if(WingmanTime > 0)
		{
			if(wingmanObj[0] == null)
			{
				// Both wingmen start at _Amount 1, which the init state lowers to 0 as they
				// appear.
				amount = 1;
				pc[currentPC].winmanMat.SetFloat("_Amount",1);

				wingmanObj[0] = Instantiate(pc[currentPC].Wingman) as Transform;
				wingmanCtrl[0] = wingmanObj[0].GetComponent<PlaneCtrl>();
				
				wingmanObj[1] = Instantiate(pc[currentPC].Wingman) as Transform;
				wingmanCtrl[1] = wingmanObj[1].GetComponent<PlaneCtrl>();
				wingmanState = "init";
			}
		}
	}
	
	void Wingman()
	{	
		// Without a player plane, wingmen and timer are cleared at once.
		if(pcObj == null)
		{
			wingmanState = string.Empty;
			
			WingmanTime = 0;
			
			if(wingmanObj[0])
			{
				Destroy(wingmanObj[0].gameObject);
			}			
			if(wingmanObj[1])
			{
				Destroy(wingmanObj[1].gameObject);
			}
			return;	
		}
		
		if(wingmanObj[0])
		{
			// Subtracting (-4,0,0) puts the first wingman 4 units toward +x and the second 4
			// toward -x; both copy the plane's tilt.
			wingmanObj[0].position = pcObj.position - new Vector3(-4,0,0);
			wingmanCtrl[0].rotate.rotation = pcCtrl.rotate.rotation;
	
			wingmanObj[1].position = pcObj.position - new Vector3(4,0,0);
			wingmanCtrl[1].rotate.rotation = pcCtrl.rotate.rotation;
		}
		
		//出现
		if(wingmanState == "init")
		{
			// At 0.5 per second, fading from 1 to 0 takes 2 seconds.
			amount -= Time.deltaTime * 0.5f;

			if(amount < 0)
			{
				amount = 0;
			
				wingmanState = "shoot";
			}
			
			pc[currentPC].winmanMat.SetFloat("_Amount",amount);	
		}
		else if(wingmanState == "shoot")
		{
			if(WingmanTime <= 0)
			{
				wingmanState = string.Empty;
			
				return;	
			}
			
			CloseFire(wingmanCtrl[0]);
			
			// wingmanType serves as the fire level, paired with the player's current fire type.
			ChangeFireLevel( wingmanCtrl[0], wingmanType, pc[currentPC].fireType);

			CloseFire(wingmanCtrl[1]);
			
			ChangeFireLevel( wingmanCtrl[1], wingmanType, pc[currentPC].fireType);
			
			wingmanState = "wait";

		}
		else if(wingmanState == "wait")
		{
			WingmanTime -= Time.deltaTime;

			if(WingmanTime <= 0)
			{
				wingmanState = "dead";	
			}	
		}
		else if(wingmanState == "dead")
		{
			CloseFire(wingmanCtrl[0]);
			
			CloseFire(wingmanCtrl[1]);
			
			wingmanState = "destroy";
		}
		else if(wingmanState == "destroy")
		{

			// Fades out over 2 seconds before both wingmen are destroyed.
			amount += Time.deltaTime * 0.5f;
			if(amount > 1)
			{

				amount = 1;
				
				if(wingmanObj[0])
				{
					Destroy(wingmanObj[0].gameObject);
				}			
				if(wingmanObj[1])
				{
					Destroy(wingmanObj[1].gameObject);
				}
				
				wingmanState = string.Empty;
			}
			
			pc[currentPC].winmanMat.SetFloat("_Amount",amount);	
		}
		
	}
}
