/*
 * Aims a fan of spawn points at the player before each volley. Start replaces bulletPos with the
 * children of parent. Each volley then turns parent on the y axis toward the player and fires from
 * every child at its projected position.
 */
using UnityEngine;
using System.Collections;

public class Flower04 : FlowerAttribute 
{
	public Transform parent;
	Quaternion angle;
	// Use this for initialization
	void Start () {
		//初始化
		Init ();
		// Any bulletPos set in the inspector is discarded, and the child order sets the firing
		// order.
		int length = parent.GetChildCount();
		bulletPos = new Transform[length];
		for(int i = 0;i < length;i++)
		{
			bulletPos[i] = parent.GetChild(i);
		}
	}
	
	// Update is called once per frame
	public void Update () {
		if(isShoot)
		{
			isShoot = false;
			StartCoroutine(Flower());
		}
	}
	
	IEnumerator Flower()
	{
		yield return new WaitForSeconds(0);
		// When there is no player, angle keeps its value from the previous volley.
		if(PCManager.PCManagerScript.pcObj)
		{
			// The direction is measured from parent's projected point, the same plane the bullets
			// spawn on, so the fan points at the player on screen.
			angle = Quaternion.LookRotation(PCManager.PCManagerScript.pcObj.position - CountTarget(parent));
		}
		parent.eulerAngles = new Vector3(0,angle.eulerAngles.y,0);
		
		//循环发射
		for (int i = 0; i < num; i++) 
		{
			for(int j = 0;j < bulletPos.Length;j++)
			{
				//发射子弹
				if(enabled)
				{
					ObjectBuffer.InstantiateObject(bullet,CountTarget(bulletPos[j]),Quaternion.Euler(0,bulletPos[j].eulerAngles.y,0));
				}
			}
			//每次发射的间隔
			yield return new WaitForSeconds(numTime);
		}
		//每趟发射的间隔
		yield return new WaitForSeconds(intervalTime);
		if(enabled)
		{
			isShoot = true;
		}
	}
}
