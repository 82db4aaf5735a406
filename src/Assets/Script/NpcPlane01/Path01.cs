/*
 * Adds forward travel at moveSpeed and a constant roll of rotateSpeed degrees per second to the
 * base drift.
 */
using UnityEngine;

public class Path01 : PlanePath 
{
	public float rotateSpeed =100;
	public override void Update()
	{
		base.Update();
		thisTransform.Translate(thisTransform.forward*Time.deltaTime*moveSpeed,Space.World);
		thisTransform.Rotate(thisTransform.forward*Time.deltaTime*rotateSpeed,Space.World);
	}
}
