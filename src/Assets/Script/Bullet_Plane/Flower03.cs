/*
 * Fires rounds of bullets from every spawn point and hands each new bullet the spawn point it came
 * from. That bullet then follows the spawn point until it launches. Type picks the bullet script
 * that receives the spawn point: 1 means PCBullet02 and 2 means PCBullet03.
 */
using UnityEngine;
using System.Collections;

public class Flower03 : FlowerAttribute 
{
	/// <summary>
	/// Values other than 1 or 2 spawn plain bullets and set no spawn point on them.
	/// </summary>
	public int type = 1;
	// Use this for initialization
	void Start () 
	{
		//初始化
		Init ();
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
		//循环发射
		for (int i = 0; i < num; i++) 
		{
			for(int j = 0;j < bulletPos.Length;j++)
			{
				//发射子弹
				if(enabled)
				{
					// The bullet prefab must carry the component that matches type, or the
					// GetComponent call below returns null.
					GameObject thisObj = ObjectBuffer.InstantiateObject(bullet,bulletPos[j].position,Quaternion.Euler(0,bulletPos[j].eulerAngles.y,0));
					if(type == 1)
					{
						thisObj.GetComponent<PCBullet02>().stopPos = bulletPos[j];
					}
					if(type == 2)
					{
						thisObj.GetComponent<PCBullet03>().stopPos = bulletPos[j];
					}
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
