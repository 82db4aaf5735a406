/*
 * Homing missile that rides its launch point until it picks a target one second after activation.
 * It then steers toward that target for up to seven seconds of flight. GetTarget sets startMove
 * and target, and LateUpdate reads them. Hitting an enemy along the camera ray sends damage and
 * returns it to the pool, as does running out of time.
 */
using UnityEngine;

public class PCBullet02 : MonoBehaviour
{
	public int damage;
	private int curDamage;
	bool startMove;
	Transform target;
	protected Transform thisTrans;
	LayerMask layer;
	/// <summary>
	/// Seconds since launch; it stops counting while startMove is false.
	/// </summary>
	float t;
	RaycastHit hit;
	/// <summary>
	/// Emits in local space while attached, so the trail stays with the launcher until launch
	/// switches it to world space.
	/// </summary>
	public ParticleEmitter smork;
	[HideInInspector]public Transform stopPos;
	
	// Use this for initialization
	void Start ()
	{
		thisTrans = transform;
		layer = 1<<LayerMask.NameToLayer("Enemy");
		// Reduced by the facility value, never below 1.
		curDamage = damage - UIManager.gameFacilityValue;
		if(curDamage <= 0)
		{
			curDamage = 1;
		}
	}
	
	void OnEnable()
	{
		// Resets all launch state so a pooled missile starts fresh on each activation.
		t = 0;
		target = null;
		smork.useWorldSpace = false;
		startMove = false;
		// Targeting runs once, one second after activation. OnDisable cancels it if the missile is
		// pooled first.
		Invoke("GetTarget",1);
	}
	
	void OnDisable()
	{
		CancelInvoke("GetTarget");
	}
	
	//查找附近最近的敌机
	void GetTarget()
	{
		// Without the managers or a player the missile launches with no target and flies straight.
		if(UIManager.UIManagerScript == null || PCManager.PCManagerScript.pcObj == null)
		{
			startMove = true;
			return;
		}
		// Tanks and planes are the children of two container transforms.
		int tankCount = UIManager.UIManagerScript.npcTanks.childCount;
		Transform[] thisTanks = new Transform[tankCount];
		for(int i = 0;i < tankCount;i++)
		{
			thisTanks[i] = UIManager.UIManagerScript.npcTanks.GetChild(i);
		}
		int planeCount = UIManager.UIManagerScript.npcPlanes.childCount;
		Transform[] thisPlanes = new Transform[planeCount];
		for(int i = 0;i < planeCount;i++)
		{
			thisPlanes[i] = UIManager.UIManagerScript.npcPlanes.GetChild(i);
		}
		
		//中心点
		if(PCManager.PCManagerScript.pcObj == null)
		{
			return;
		}
		Ray centerPos = new Ray(UIManager.UIManagerScript.gameCameraTrans.position,PCManager.PCManagerScript.pcObj.position 
			- UIManager.UIManagerScript.gameCameraTrans.position);
		float thisAngle = Vector3.Angle(centerPos.direction,Vector3.down);
		// Tanks are ranked by distance from a reference point 100 units below the camera on the
		// ray through the player. Planes are ranked by distance from the player itself.
		Vector3 thisTargetPos =  centerPos.GetPoint(100/Mathf.Cos(thisAngle/180*Mathf.PI));
			
		Transform tankTarget = null;
		Transform planeTarget = null;
		
		//查找最近的坦克
		if(tankCount != 0)
		{
			tankTarget = thisTanks[0];
			// Linear scan for the nearest tank; the first one wins a tie.
			for(int j = 1;j < tankCount;j++)
			{
				if(Vector3.Distance(thisTargetPos,tankTarget.position) > Vector3.Distance(thisTargetPos,thisTanks[j].position))
				{
					tankTarget = thisTanks[j];
				}
			}
		}
		//查找最近的飞机
		if(planeCount != 0)
		{
			planeTarget = thisPlanes[0];
			for(int j = 1;j < planeCount;j++)
			{
				if(Vector3.Distance(PCManager.PCManagerScript.pcObj.position,planeTarget.position) > Vector3.Distance(PCManager.PCManagerScript.pcObj.position,thisPlanes[j].position))
				{
					planeTarget = thisPlanes[j];
				}
			}
		}
		
		//比较，获取目标
		if(tankTarget != null && planeTarget != null)
		{
			// The tank wins only when it is strictly nearer its reference point than the plane is
			// to the player. A tie picks the plane.
			if(Vector3.Distance(PCManager.PCManagerScript.pcObj.position,planeTarget.position) > Vector3.Distance(thisTargetPos,tankTarget.position))
			{
				target = tankTarget;
			}else
			{
				// Plane targets aim at the plane's first child, so each plane needs at least one
				// child.
				target = planeTarget.GetChild(0);
			}
		}else
		{
			if(tankTarget != null)
			{
				target = tankTarget;
			}
			// Only one list can be non-empty here, so the two checks never conflict.
			if(planeTarget != null)
			{
				target = planeTarget.GetChild(0);
			}
		}
		
		if(target == null)
		{
			// When no tank or plane exists, the first boss still on layer 8 is taken.
			// Boss.ApplyDamage moves a dead boss to layer 0, which skips it here.
			for(int i = 0;i < UIManager.npcBoss.Length;i++)
			{
				if(UIManager.npcBoss[i] && UIManager.npcBoss[i].gameObject.layer == 8)
				{
					target = UIManager.npcBoss[i];
					break;
				}
			}
		}
		
		smork.useWorldSpace = true;
		
		startMove = true;
	}
	
	void LateUpdate ()
	{
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			// Before launch the missile copies the position of the stopPos its launcher set, so it
			// rides the fire point.
			if(!startMove)
			{
				if(stopPos)
				{
					//跟随发射目标
					thisTrans.position = stopPos.position;
				}
				return;
			}
			rayTest();
			
			t += Time.deltaTime;
			// The first 0.2 seconds of flight are straight, with no steering.
			if(t > 0.2f)
			{
				if(target != null)
				{
					// A target that has left layer 8 is dropped. This frame skips the move, and
					// later frames fly level.
					if(target.gameObject.layer != 8)
					{
						target = null;
						return;
					}
					Ray thisRay = new Ray(UIManager.UIManagerScript.gameCameraTrans.position,target.position 
						- UIManager.UIManagerScript.gameCameraTrans.position);
					float thisAngle = Vector3.Angle(thisRay.direction,Vector3.down);
					// Aims at the point 40 units below the camera on the ray to the target, so
					// steering follows screen position.
					Vector3 thisTargetPos =  thisRay.GetPoint(40/Mathf.Cos(thisAngle/180*Mathf.PI));
					
					Quaternion wantedRotation = Quaternion.LookRotation(thisTargetPos - thisTrans.position);
					// Lerp by 5.5×deltaTime turns it part of the way each frame, for a smooth arc
					// rather than a snap.
					thisTrans.rotation = Quaternion.Lerp(thisTrans.rotation,wantedRotation,Time.deltaTime*5.5f);
				}else
				{
					thisTrans.eulerAngles = new Vector3(0,thisTrans.eulerAngles.y,0);
				}
			}
			thisTrans.Translate(Vector3.forward* Time.deltaTime *20);
			
			// After seven seconds of flight the missile is removed even if it hit nothing.
			if(t > 7)
			{
				DestroyThis();
			}
		}
	}
	
	//射线测试
	void rayTest()
	{
		if(Physics.Raycast(UIManager.UIManagerScript.gameCameraTrans.position,thisTrans.position - UIManager.UIManagerScript.gameCameraTrans.position,out hit,230,layer))
		{
			hit.transform.SendMessage("ApplyDamage",curDamage);
			ObjectBuffer.DestroyBufferObject(gameObject);
		}
	}
	
	//销毁
	void DestroyThis()
	{
		ObjectBuffer.DestroyBufferObject(gameObject);
	}
}
