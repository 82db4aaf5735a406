/*
 * Base behaviour for boss enemies: health, a brief hit flash, and the switch to a dead state.
 * Subclasses call Init, then run their own state machine on state. When health runs out,
 * ApplyDamage sets state to "dead" and moves the object to layer 0. Perspective projects a point
 * onto the same 30 unit depth below the camera that the fire patterns use.
 */
using UnityEngine;
using System.Collections;

public class Boss : MonoBehaviour
{
	public int maxBlood;
	public FlowerAttribute[] flower;
	public MeshRenderer[] myRender;
	/// <summary>
	/// Index 0 is the normal material, 1 the hit flash and 2 the wrecked look, so at least three
	/// entries are needed.
	/// </summary>
	public Material[] mat;
	public GameObject explosion;
	public Transform explosionPos;
	
	public GameObject smoke;
	public GameObject reward;
	
	protected string state;//飞机的状态
	protected float t;
	protected Transform thisTransform;
	
	bool isFlash;
	//初期化函数
	public void Init()
	{
		if(thisTransform == null)
		{
			thisTransform = transform;
		}
		// With nothing set in the inspector, every fire pattern on the same object is collected.
		if(flower.Length == 0)
		{
			flower = thisTransform.GetComponents<FlowerAttribute>();
		}
	}
	
	//被攻击函数
	public void ApplyDamage(int damage)
	{
		//如果自身血的数量大于0，受攻击时闪烁一下，血掉damage的数量
		if(maxBlood > 0)
		{
			// Damage is applied only while health is positive, and every hit asks for a flash.
			Flash();
			maxBlood -= damage;
		}
		// Once health is zero or below, each further call repeats this block and spawns another
		// explosion.
		if(maxBlood <= 0)
		{
			//血的数量小于0，停止闪烁，复制一个爆炸物体出来，贴图变为炸坏的贴图，并进入dead的状态
			StopCoroutine("FlashChange");
			if(explosion)
			{
				Instantiate(explosion,explosionPos.position,Quaternion.identity);
			}
			for(int i = 0;i < myRender.Length;i++)
			{
				myRender[i].material = mat[2];
			}
			state = "dead";
			thisTransform.gameObject.layer = 0;
		}
	}
	
	//闪烁
	void Flash()
	{
		// Hits during a running flash do not start another one.
		if(!isFlash)
		{
			isFlash = true;
			StartCoroutine("FlashChange");
		}
	}
	
	IEnumerator FlashChange()
	{
		for(int i = 0;i < myRender.Length;i++)
		{
			myRender[i].material = mat[1];
		}
		
		yield return new WaitForSeconds(0.1f);
		
		for(int i = 0;i < myRender.Length;i++)
		{
			myRender[i].material = mat[0];
		}
		
		isFlash = false;
	}
	
	//透视角度计算
	Ray ray;
	float a;
	public Vector3 Perspective(Vector3 targetPos)
	{
		ray = new Ray(UIManager.UIManagerScript.gameCameraTrans.position,targetPos - UIManager.UIManagerScript.gameCameraTrans.position);
		a = Vector3.Angle(ray.direction,Vector3.down);
		// Example: a ray 60 degrees off straight down gives 30/cos 60° = 60 units along it, which
		// lands 30 units below the camera.
		return ray.GetPoint(30/Mathf.Cos(a/180*Mathf.PI));
	}
}
