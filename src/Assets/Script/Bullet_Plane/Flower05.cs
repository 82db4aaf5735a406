/*
 * Fires rounds that step through the spawn points one at a time, with shotTime between points. The
 * bullet prefab alternates between rounds when bullet2 is set. Start sets curBullet, which the
 * first volley needs.
 */
using UnityEngine;
using System.Collections;

public class Flower05 : FlowerAttribute 
{
	/// <summary>
	/// This delay applies after each spawn point, unlike the one-time shootTime.
	/// </summary>
	public float shotTime;
	// Use this for initialization
	void Start () {
		//初始化
		Init ();
		curBullet = bullet;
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
			for(int j = 0;j < bulletPos.Length;j++)
			{
				//发射子弹
				if(enabled)
				{
					if(effects)
					{
						Instantiate(effects,bulletPos[j].position,Quaternion.identity);
					}
					ObjectBuffer.InstantiateObject(curBullet,CountTarget(bulletPos[j]),Quaternion.Euler(0,bulletPos[j].eulerAngles.y,0));
				}
				//每个发射点之间的间隔
				yield return new WaitForSeconds(shotTime);
			}
			//每次发射的间隔
			yield return new WaitForSeconds(numTime);
		}
		//每趟发射的间隔
		yield return new WaitForSeconds(intervalTime);
		// Example: with bullet2 set, rounds go bullet, bullet2, bullet and so on. Without bullet2,
		// every round stays on bullet.
		if(curBullet == bullet && bullet2)
		{
			curBullet = bullet2;
		}else
		{
			curBullet = bullet;
		}
		if(enabled)
		{
			isShoot = true;
		}
	}
}
