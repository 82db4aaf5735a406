/*
 * Adds forward travel. For 1.3 s after rotateTime it speeds up by 5, pitches (260° at the
 * defaults) and rolls, then eases toward level flight at yaw YAngle.
 */
using UnityEngine;

public class Path04 : PlanePath 
{	
	float curMoveSpeed;
	public float XRotateSpeed=-200;
	public float ZRotateSpeed=80;
	public float rotateTime=6.3f;
	public float YAngle=190;
	public override void Update()
	{
		base.Update();
		// Uses the speed chosen on the previous frame, so the first frame moves at 0.
		thisTransform.Translate(thisTransform.forward*Time.deltaTime*curMoveSpeed,Space.World);
		if(t>rotateTime&&t<rotateTime+1.3f)
		{
			curMoveSpeed=moveSpeed+5;
			thisTransform.Rotate(thisTransform.right*Time.deltaTime*XRotateSpeed,Space.World);				
			thisTransform.Rotate(-thisTransform.forward*Time.deltaTime*ZRotateSpeed,Space.World);			
		}
		else if(t>rotateTime+1.3f)
		{
			curMoveSpeed=moveSpeed;
			thisTransform.rotation=Quaternion.Lerp(thisTransform.rotation,Quaternion.Euler(0,YAngle,0),Time.deltaTime*4);
		}
		else
		{
			curMoveSpeed=moveSpeed;
		}
    }
}
