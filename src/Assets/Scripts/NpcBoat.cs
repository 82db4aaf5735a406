/*
 * Drives a multi-part enemy ship along waypoints, turning or animating its turrets by type while
 * their attack objects stay on layer 8. Once every attack object is on layer 0 it scores once,
 * drops a reward and waits. It is destroyed only after being flagged for removal and then entering
 * a trigger tagged TriggerExit, which OnTriggerEnter turns into the destroy state.
 */
using UnityEngine;

public class NpcBoat : MonoBehaviour
{
    // ID
    public int id;	
	
	// 奖励
	public GameObject reward;
	
	// 移动点
	[HideInInspector]
	public Vector3[] movePos = new Vector3[0];
	
	// 移动速度
	[HideInInspector]
	public float moveSpeed;
	
	// 开火链
	[HideInInspector]
	public FlowerAttribute[] flower;
	
	// 攻击对象
	public GameObject[] attackObj;
	
	// 战船碰撞器
	public BoatCollision[] boatCollision;

	// 炮台
	public Transform[] axi;
	
	// 炮台类型
	public int type;
	
	// 动画组件
	public Animation[] anima;

	// 状态
	protected string state;

	/// <summary>
	/// Index of the next waypoint; Move advances it and stops steering once it passes the end.
	/// </summary>
	private int movePosIndex;
	
	/// <summary>
	/// Set when the path ends or the ship dies; OnTriggerEnter only switches to destroy while it is
	/// true.
	/// </summary>
	private bool waitDestroy;
	
	// 自身的transform属性
	protected Transform thisTransform;
	
	// 俯射的射线
	private Ray ray;
	
	// 俯射所得点与摄像机的夹角
	private float rayAngle;
	
	// 角度
	private Quaternion angle;
	
	void Start() 
	{
		thisTransform = transform;	
		
		// 动画播放
		if(type == 5)
		{
			anima[0].Play("Rotate01");
			anima[1].Play("Rotate02");
		}

		if(type == 0)
		{
			// Type 0 gives each collider the flower chain at the same index, so flower needs at
			// least as many entries as boatCollision.
			for(int i = 0; i < boatCollision.Length; i++)
			{
				boatCollision[i].flower = flower[i];
				boatCollision[i].flower.bulletPos = boatCollision[i].bulletPos;
				boatCollision[i].flower.enabled = true;
			}
		}
		
		state = "move";
	}

    void Update() 
	{
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			switch(state)
			{
				case "move":
					Move();
					// 轰炸机
					if(type == 3)
					{
						// Each turret turns only while its attack object is still on layer 8.
						if(attackObj[1].layer == 8)
						{
							axi[0].Rotate(Time.deltaTime * 80 * Vector3.up);	
						}
						if(attackObj[2].layer == 8)
						{
							GunRotate(axi[1]);		
						}
					}
					
					// 航海母舰
					else if(type == 5)
					{
						if(attackObj[2].layer == 8)
						{
							axi[0].Rotate(Time.deltaTime * 80 * Vector3.up);	
						}
						if(attackObj[3].layer == 8)
						{
							axi[1].Rotate(-Time.deltaTime * 80 * Vector3.up);	
						}
						if(attackObj[0].layer != 8)
						{
							anima[0].Stop();
						}
						else
						{
							if(!anima[0].isPlaying)
							{
								anima[0].Play("Rotate01");	
							}
						}
						if(attackObj[1].layer != 8)
						{
							anima[1].Stop();
						}
						else
						{
							if(!anima[1].isPlaying)
							{
								anima[1].Play("Rotate02");	
							}
						}
					}
					
					// Any attack object not yet on layer 0 ends this frame in move; only when all
					// have reached layer 0 does the ship count as dead.
					int i = 0;
					while(i < attackObj.Length)
					{
						if(attackObj[i].layer != 0)
						{
							return;	
						}
						i++;
					}
				
					state = "dead";
				break;
				
				case "dead" :
					UIManager.AddEnemy(id);
					
					// 杀敌的分数
					UIManager.AddScore(30);
				
					waitDestroy = true;
					
					// 动画停止
					if(type == 5)
					{
						anima[0].Stop();
						anima[1].Stop();
					}
					
					if(reward)
					{
						Instantiate(reward,Perspective(thisTransform.position),Quaternion.identity);
					}
					
				
					// No case handles waitdestroy, so the ship idles here, scored once, until
					// OnTriggerEnter sets destroy.
					state = "waitdestroy";
				break;
				
				case "destroy" :
					Destroy(gameObject);
				break;
			}
		}
    }
	
	public void GunRotate(Transform axi)
	{
		if(PCManager.PCManagerScript.pcState != PCManager.PCSTATE.death)
		{
			if(PCManager.PCManagerScript.pcObj)
			{
				Quaternion rotate = Quaternion.LookRotation( PCManager.PCManagerScript.pcObj.position - Perspective(axi.position));
				
				axi.rotation = Quaternion.Slerp(axi.rotation,Quaternion.Euler(0,rotate.eulerAngles.y,0),Time.deltaTime * 5);
			}
		}
	}

	public Vector3 Perspective(Vector3 targetPos)
	{
		ray = new Ray( UIManager.UIManagerScript.gameCameraTrans.position, targetPos - UIManager.UIManagerScript.gameCameraTrans.position);

		rayAngle = Vector3.Angle(ray.direction, Vector3.down);

		return ray.GetPoint(30 / Mathf.Cos( rayAngle /180*Mathf.PI));
	}
	
	void Move()
	{
		if(movePosIndex < movePos.Length)
		{
			thisTransform.Translate(thisTransform.forward * Time.deltaTime * moveSpeed, Space.World);
			
			angle = Quaternion.LookRotation(movePos[movePosIndex] - thisTransform.position);

			thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation,angle, Time.deltaTime * 5);
			
			// A waypoint counts as reached within moveSpeed units: at speed 8 the ship retargets 8
			// units out, while it keeps moving along its own forward as it turns.
			if(Vector3.Distance(thisTransform.position, movePos[movePosIndex]) < moveSpeed)
			{
				movePosIndex++;
			}
		}
		else
		{
			waitDestroy = true;
		}
	}	

	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "TriggerExit")
		{
			if(waitDestroy)
			{
				state = "destroy";
			}	
		}
	}	
}
