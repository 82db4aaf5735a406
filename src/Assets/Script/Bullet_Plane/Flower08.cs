/*
 * Fires from one spawn point at a time in array order, waiting intervalTime after each. A second,
 * paired array can fire alongside. The whole sequence then loops at once.
 */
using UnityEngine;
using System.Collections;

public class Flower08 : FlowerAttribute 
{
	public Transform[] bulletPos1;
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
		yield return new WaitForSeconds(0);
		for(int j = 0;j < bulletPos.Length;j++)
		{
			//发射子弹
			if(enabled)
			{
				ObjectBuffer.InstantiateObject(bullet,bulletPos[j].position,Quaternion.Euler(0,bulletPos[j].eulerAngles.y,0));
				// When bulletPos1 is non-empty, the same index j is read from it, so it needs at
				// least as many entries as bulletPos.
				if(bulletPos1.Length != 0)
				{
					ObjectBuffer.InstantiateObject(bullet,bulletPos1[j].position,Quaternion.Euler(0,bulletPos1[j].eulerAngles.y,0));
				}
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
