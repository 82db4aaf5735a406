/*
 * Adds forward travel to the base drift. Between rotateTime and endTime it rolls and turns,
 * zeroing pitch each frame; at the defaults the turn is 4 s × 55°/s = 220°.
 */
using UnityEngine;

public class Path02 : PlanePath
{
	public float ZRotateSpeed=10;
	public float YRotateSpeed=55;
	public float rotateTime=3;
	public float endTime=7;
	public override void Update()
	{
		base.Update();
		thisTransform.Translate(thisTransform.forward*Time.deltaTime*moveSpeed,Space.World);
		if(t>endTime)
		{
			
		}
		else if(t>rotateTime)
		{
			thisTransform.Rotate(thisTransform.forward*Time.deltaTime*ZRotateSpeed,Space.World);
			thisTransform.Rotate(-thisTransform.up*Time.deltaTime*YRotateSpeed,Space.World);
			thisTransform.eulerAngles=new Vector3(0,thisTransform.eulerAngles.y,thisTransform.eulerAngles.z);
		}
	}
}
