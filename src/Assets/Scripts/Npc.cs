/*
 * Enemy base behaviour: tracks hit points, flashes when hit, and on death spawns explosion, reward
 * and smoke, switches to mat[2], adds score and detaches. Subclasses call Init first, then run a
 * string state that ApplyDamage sets to "dead"; GunRotate yaws a turret toward the player, using
 * Perspective to project positions.
 */
using UnityEngine;
using System.Collections;

public class Npc : MonoBehaviour
{
    // ID
    public int id;	
	
	// 归属于npc的炮台
	public Transform gunAxis;
	
	// 血量	
	public int maxBlood;
	
	// 子弹发射点
	public Transform[] bulletPos;
	
	// 开火链
	[HideInInspector]
	public FlowerAttribute flower;
	
	// 改变材质的对象
	public MeshRenderer[] myRender;
	
	// 改变的材质
	public Material[] mat;	
	
	// 爆炸对象
	public GameObject explosion;
	
	// 爆炸位置
	public Transform explosionPos;
	
	// 烟
	public GameObject smoke;
	
	// 奖励
	public GameObject reward;
	
	// 烟的实例
	protected GameObject smokeObj;

	// 移动速度
	protected float moveSpeed;

	// 状态
	protected string state;

	// 自身的transform属性
	protected Transform thisTransform;
	
	// 是否处于闪烁状态
	private bool isFlash;
	
	// 拾取射线
	private Ray ray;
	
	// 夹角
	private float rayAngle;

    /// <summary>
    /// Caches the transform and falls back to it when no explosion point is set; ApplyDamage and
    /// GunRotate depend on thisTransform being set here.
    /// </summary>
    public void Init()
    {
        if (thisTransform == null)
        {
            thisTransform = transform;        
        }     
		
		if(flower != null)
		{
			flower.enabled = true;
		}

        state = "move";
		
		if(explosionPos == null)
		{
			explosionPos = thisTransform;	
		}
    }	
	
	/*子弹击中后的事件 */
	public void ApplyDamage( int damage )
	{
		if(maxBlood > 0)
		{
			Flash();
			
			maxBlood -= damage;
		}
		
		if(maxBlood <= 0)
		{
			// Death moves the object to layer 0 below, so a later hit on an already dead object
			// returns here before it scores again.
			if(thisTransform)
			{
				/*杀敌数量*/
				if(thisTransform.gameObject.layer == 0)
				{
					return;	
				}
			}
			else
			{
				return;
			}
			
			UIManager.AddEnemy(id);
			
			// Stopped so the pending flash cannot put mat[0] back over the mat[2] set below.
			StopCoroutine("FlashChange");
			
			if(explosion)
			{
				Instantiate(explosion,explosionPos.position,Quaternion.identity);	
			}
			
			if(reward)
			{
				Instantiate(reward,Perspective(thisTransform.position),Quaternion.identity);
			}
			
			if(smoke)
			{
				if(smokeObj == null)
				{
					smokeObj = Instantiate(smoke, explosionPos.position, Quaternion.identity) as GameObject;
				}
			}

			for(int i = 0; i < myRender.Length; i++)
			{
				myRender[i].material = mat[2];
			}
			
			if(flower != null)
			{
				flower.enabled = false;
			}
			
			// 杀敌的分数
			UIManager.AddScore(10);
			
			state = "dead";
				
			thisTransform.parent = null;
			
			thisTransform.gameObject.layer = 0;
		}
	}
	
	// 炮台旋转
	public void GunRotate()
	{
		if(PCManager.PCManagerScript.pcState != PCManager.PCSTATE.death)
		{
			if(PCManager.PCManagerScript.pcObj)
			{
				Quaternion rotate = Quaternion.LookRotation( PCManager.PCManagerScript.pcObj.position - Perspective(gunAxis.position));
				
				// Only yaw is kept, and Slerp by deltaTime*5 turns the gun gradually instead of
				// snapping.
				gunAxis.rotation = Quaternion.Slerp(gunAxis.rotation,Quaternion.Euler(0,rotate.eulerAngles.y,0),Time.deltaTime * 5);
			}
		}
	}
	
	// 子弹方向
   public Vector3 Perspective(Vector3 targetPos)
   {
	    // The vertical part of the unit ray direction is cos(angle from down), so distance 30/cos
	    // lands 30 units below the camera: at 60 degrees, 30/0.5 = 60 along the ray.
	    ray = new Ray( UIManager.UIManagerScript.gameCameraTrans.position, targetPos - UIManager.UIManagerScript.gameCameraTrans.position);

		rayAngle = Vector3.Angle(ray.direction, Vector3.down);

		return ray.GetPoint(30 / Mathf.Cos( rayAngle /180*Mathf.PI));
	}

	//开始闪烁
	private void Flash()
	{
		// isFlash stops a second hit during the 0.1 s flash from starting an overlapping
		// coroutine.
		if(!isFlash)
		{
			isFlash = true;
			
			StartCoroutine("FlashChange");
		}
	}
	
	//闪烁效果
	IEnumerator FlashChange()
	{
		
		int ii = 0;
		while(ii < myRender.Length)
		{
			myRender[ii].material = mat[1];
			ii++;
		}

		yield return new WaitForSeconds(0.1f); 

		int i = 0;
		while(i < myRender.Length)
		{
			myRender[i].material = mat[0];
			i++;
		}

		isFlash = false;
	}
}
