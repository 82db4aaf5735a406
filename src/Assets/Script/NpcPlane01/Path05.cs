/*
 * Cruises and rolls until waitTime, then sways its roll between -25° and 25°. From waitTime+2 it
 * travels again at moveSpeed+8. Because a starts at 25, the sway begins at 0°.
 */
using UnityEngine;

public class Path05 : PlanePath
{
	public float rotateSpeed;
	public float waitTime=6.3f;
	float a=25;
	public override void Update()
	{
		base.Update();
		if(t<waitTime)
		{
			thisTransform.Translate(thisTransform.forward*Time.deltaTime*moveSpeed,Space.World);
			thisTransform.Rotate(thisTransform.forward*Time.deltaTime*rotateSpeed,Space.World);
		}		
		else
		{
			a+=Time.deltaTime*15;
			thisTransform.rotation=Quaternion.Euler(thisTransform.eulerAngles.x,thisTransform.eulerAngles.y,Mathf.PingPong(a,50)-25);
		}
		if(t>waitTime+2)
		{
			thisTransform.Translate(thisTransform.forward*Time.deltaTime*(moveSpeed+8),Space.World);
			thisTransform.Rotate(thisTransform.forward*Time.deltaTime*rotateSpeed,Space.World);
		}			
	}
}
