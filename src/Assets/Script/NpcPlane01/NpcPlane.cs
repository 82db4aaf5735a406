/*
 * Shared base for enemy planes: health, a hit flash, one-time death handling, and a helper that
 * projects a point along the camera's line of sight. maxBlood is decremented directly, so it holds
 * current health.
 */
using UnityEngine;
using System.Collections;

public class NpcPlane : MonoBehaviour {
	
	public int id;
	public int maxBlood;
	public MeshRenderer[] myRender;
	public Material[] mat;
	public GameObject explosion;
	public Transform explosionPos;
	public GameObject smoke;
	public Transform[] bulletPos;
	public GameObject reward;
	[HideInInspector]
	public FlowerAttribute flower;
	protected GameObject smokeObj;
	protected float moveSpeed;
	protected float rotateSpeed;
	protected string state;
	protected float t;
 	protected Transform thisTransform;
	bool isFlash;
	Ray ray;
	float a;
	public void Init()
	{
		if(thisTransform==null)
		{
			thisTransform=transform;
		}
		state="move";
		if(explosionPos==null)
		{
			explosionPos=thisTransform;
		}
	}
	public void ApplyDamage(int damage)
	{
		if(maxBlood>0)
		{
			Flash();
			maxBlood-=damage;
		}
		if(maxBlood<=0)
		{
			// Layer 0 marks a death that was already handled, and a null thisTransform means Init
			// has not run. Both cases skip the death effects.
			if(thisTransform)
			{
				if(thisTransform.gameObject.layer==0)
				{
					return;
				}
			}
			else
			{
				return;
			}
            UIManager.AddEnemy(id);
			StopCoroutine("FlashChange");
			UIManager.AddScore(20);
			if(explosion)
			{
				Instantiate(explosion,explosionPos.position,Quaternion.identity);
			}
			if(reward)
			{
				Instantiate(reward,Perspective(thisTransform.position),Quaternion.identity);
			}
			for(int i=0;i<myRender.Length;i++)
			{
				myRender[i].material=mat[2];
			}
			// Detaches the plane's parent from its own parent. NpcPlane01 later destroys that
			// parent.
			thisTransform.parent.parent=null;
			state="dead";
			thisTransform.gameObject.layer=0;
		}
	}
	/// <summary>
	/// Returns the point on the camera ray through targetPos that lies 30 units below the camera,
	/// because a distance of 30/cos(a) has a vertical part of 30. Straight down (a = 0) gives 30
	/// units along the ray and a = 60° gives 60, and the result keeps the same screen position.
	/// </summary>
	public Vector3 Perspective(Vector3 targetPos)
	{
		ray=new Ray(UIManager.UIManagerScript.gameCameraTrans.position,targetPos-UIManager.UIManagerScript.gameCameraTrans.position);
		a=Vector3.Angle(ray.direction,-Vector3.up);
		return ray.GetPoint(30/Mathf.Cos((a/180)*Mathf.PI));
	}
	void Flash()
    {
        if (!isFlash)
        {
            isFlash = true;
            StartCoroutine("FlashChange");
        }
    }

    IEnumerator FlashChange()
    {
		for(int i=0;i<myRender.Length;i++)
		{
			myRender[i].material=mat[1];
		}
        yield return new WaitForSeconds(0.1f);
		for(int i=0;i<myRender.Length;i++)
		{
			myRender[i].material=mat[0];
		}
        isFlash = false;
    }
}
