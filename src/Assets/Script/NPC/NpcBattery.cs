using UnityEngine;

public class NpcBattery : Npc
{
	public bool isLookPC;
	public float thisAngle = 150;
	//是否正面对PC
	
	// Use this for initialization
	void Start ()
	{
		//物体初始化
		Init();
	}
	
	// Update is called once per frame
	void Update ()
	{
		//只有游戏在运行状态中，下面的代码才会执行
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			//根据设定的状态执行
            switch (state)
            {
				case "move":
					// The skill deals 100 per frame while pcSkill holds.
					if(PCManager.pcSkill)
					{
						//可被必杀技破坏
						ApplyDamage(100);
					}
					if(isLookPC)
					{
						//PC进入范围，自动转动方向
						GunRotate();
					}else
					{
						//没有进入PC范围，默认匀速转动
						gunAxis.Rotate(Vector3.up * Time.deltaTime * thisAngle);
					}
				break;
				
				//被子弹击中后状态
				case "dead":
					// dead only moves to waitDestroy; removal goes through destroy, which is set
					// when the TriggerExit trigger is hit.
					state = "waitDestroy";
				break;
				
				//自身销毁的状态
				case "destroy":
					if(smokeObj)
					{
						Destroy(smokeObj);
					}
					Destroy(gameObject);
				break;
			}
		}
	}
	
	//如果尾部触碰到触发器，说明弹过了
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "TriggerExit")
		{
			state = "destroy";
		}
	}
}
