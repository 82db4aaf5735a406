/*
 * Ground enemy that follows the waypoints given by InitValue, aims its gun at the player and takes
 * 100 damage every frame while the player's skill flag is raised. After death or at the end of its
 * path it waits for a TriggerExit trigger, then removes itself and its smoke.
 */
using UnityEngine;

public class NpcTank : Npc
{
	private int movePosIndex;
	
	private bool waitDestroy;

	private Quaternion angle;
	
	// 移动点
	private Vector3[] movePos = new Vector3[0];
	
	void Start() 
	{
		Init();
	}

	/// <summary>
	/// With the default empty movePos, Move flags the tank for removal at once.
	/// </summary>
	public void InitValue(Vector3[] MovePos, float Speed)
	{
		movePos = MovePos;
		moveSpeed = Speed;
	}

    void Update() 
	{
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			switch(state)
			{
				case "move":
					Move();
					
					GunRotate();
					
					if(PCManager.pcSkill)
					{
						ApplyDamage(100);	
					}
				break;
				
				case "dead" :
					if(flower != null)
					{
						flower.enabled = false;
					}
					
					if(!waitDestroy)
					{
						waitDestroy = true;
					}
					
					state = "waitDestroy";
				break;
				
				case "destroy" :
					
					if(smokeObj)
					{
						Destroy(smokeObj);
					}
					
					Destroy(gameObject);
				break;
			}
		}
    }
	
	// 坦克的移动方式
	void Move()
	{
		if(movePosIndex < movePos.Length)
		{
			thisTransform.Translate(thisTransform.forward * Time.deltaTime * moveSpeed, Space.World);
			
			angle = Quaternion.LookRotation(movePos[movePosIndex] - thisTransform.position);

			thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation,angle, Time.deltaTime * 5);
			
			if(Vector3.Distance(thisTransform.position, movePos[movePosIndex]) < moveSpeed)
			{
				movePosIndex++;
			}
		}
		else
		{
			if(!waitDestroy)
			{
				waitDestroy = true;
			}	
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
