/*
 * Fires a full ring of bullets in each shot, always from the first spawn point. Other spawn points
 * only matter for the array length. Rounds repeat after intervalTime as long as the component
 * stays enabled.
 */
using UnityEngine;
using System.Collections;

public class Flower07 : FlowerAttribute 
{
	// Use this for initialization
	void Start () {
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
		yield return new WaitForSeconds (shootTime);
		shootTime = 0;
		
		//循环发射
		for (int i = 0; i < num; i++) 
		{
			// 18 bullets 20 degrees apart cover 0 to 340 degrees, a full circle.
			for(int j=0;j<18;j++)
			{
				//发射子弹
				if(enabled)
				{
					if(effects)
					{
						// Bullets spawn on the projected point, but the effect plays at the raw
						// spawn point.
						Instantiate(effects,bulletPos[0].position,Quaternion.identity);
					}
					ObjectBuffer.InstantiateObject(bullet,CountTarget(bulletPos[0]),Quaternion.Euler(0,j*20,0));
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
