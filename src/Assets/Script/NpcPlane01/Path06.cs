/*
 * Steers toward x = 0 from the side set by right, sinks while above y = 68, and creeps forward
 * until it is 35 units ahead of the control. Meanwhile it sways its roll between -15° and 15°.
 * After 10 s it flies off along its forward axis at 20 units per second.
 */
using UnityEngine;

public class Path06 : PlanePath 
{
	public bool right = true;
	float a = 15;
	public override void Update()
	{
		base.Update();
		a += Time.deltaTime*8;
		if (right) {
			if(thisTransform.position.x>0)
				thisTransform.Translate (Vector3.left * Time.deltaTime * 15, Space.World);
		}else{
			if(thisTransform.position.x<0)
				thisTransform.Translate (Vector3.right * Time.deltaTime * 15, Space.World);
		}
		
		if(thisTransform.position.y > 68){
			thisTransform.Translate (Vector3.down * Time.deltaTime * 5, Space.World);
		}
		
		if (thisTransform.position.z < UIManager.UIManagerScript.control.position.z+35) {
			thisTransform.Translate (Vector3.forward * Time.deltaTime * 3, Space.World);
		}
		
		thisTransform.rotation=Quaternion.Euler(thisTransform.eulerAngles.x,thisTransform.eulerAngles.y,Mathf.PingPong(a,30)-15);
		
		if (t > 10) {
			thisTransform.Translate (thisTransform.forward * Time.deltaTime * 20, Space.World);
		
		}
	}
}
