/*
 * Sweeps each round's bullets through a growing yaw so a volley fans out over time. Every spawn
 * point in one shot shares the same angle. The sweep starts from the first spawn point's yaw, and
 * invert reverses its direction.
 */
using UnityEngine;
using System.Collections;

public class Flower06 : FlowerAttribute 
{
	public bool invert;
	float angle;
	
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
		
		if(invert)
		{
			// The start is offset by num×5 degrees opposite to the sweep direction.
			angle = bulletPos[0].eulerAngles.y + num * 5;
		}else
		{
			angle = bulletPos[0].eulerAngles.y - num * 5;
		}
		
		//循环发射
		for (int i = 0; i < num; i++) 
		{
			if(invert)
			{
				// The step grows with i. Example, not inverted, num 3, base yaw 0: the start is
				// -15, and the shots fire at -15, -10 and 0.
				angle -= i * 5;
			}else
			{
				angle += i * 5;
			}
			for(int j = 0;j < bulletPos.Length;j++)
			{
				//发射子弹
				if(enabled)
				{
					if(effects)
					{
						Instantiate(effects,bulletPos[j].position,Quaternion.identity);
					}
					// The rotation ignores each spawn point's own yaw and uses the shared sweep
					// angle.
					ObjectBuffer.InstantiateObject(bullet,CountTarget(bulletPos[j]),Quaternion.Euler(0,angle,0));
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
