/*
 * Fires one bullet from each spawn point in turn, waiting intervalTime after every point. The
 * optional effect plays first at each point. After the last point the sequence starts again while
 * the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class Flower09 : FlowerAttribute 
{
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
		yield return new WaitForSeconds(0);
		for(int j = 0;j < bulletPos.Length;j++)
		{
			//发射子弹
			if(enabled)
			{
				if(effects)
				{
					Instantiate(effects,bulletPos[j].position,Quaternion.identity);
				}
				// Bullets spawn at the raw spawn point, not at a CountTarget projection.
				ObjectBuffer.InstantiateObject(bullet,bulletPos[j].position,Quaternion.Euler(0,bulletPos[j].eulerAngles.y,0));
			}
			//波之间发射的间隔
			yield return new WaitForSeconds(intervalTime);
		}
		if(enabled)
		{
			isShoot = true;
		}
	}
}
