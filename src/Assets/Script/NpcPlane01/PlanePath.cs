/*
 * Base path: drifts along world +z at 6 units/s and counts t, the seconds this component has spent
 * updating.
 */
using UnityEngine;
public class PlanePath : MonoBehaviour
{ 
	protected float t;
 	protected Transform thisTransform;
	public float moveSpeed=15;
	public void Start()
	{
		thisTransform=transform;
	}
	public virtual void Update()
	{
		thisTransform.Translate(Time.deltaTime*6*Vector3.forward,Space.World);
		t+=Time.deltaTime;
   	}
}
