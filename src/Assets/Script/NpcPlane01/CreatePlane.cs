/*
 * After createTime seconds, spawns the plane as a child of this object, files this object under
 * npcPlanes and enables its PlanePath, so this object carries the plane. An optional
 * FlowerAttribute here receives the plane's bullet and bulletPos. The script then removes itself.
 */
using UnityEngine;
using System.Collections;

public class CreatePlane : MonoBehaviour
{
	public Transform planePrefab;
	public float createTime;
	public PlanePath path;
	public FlowerAttribute flower;
	
	IEnumerator Start ()
	{
		Transform thisTransform=transform;
		yield return new WaitForSeconds(createTime);
		Transform plane=Instantiate(planePrefab,thisTransform.position,thisTransform.rotation) as Transform;
		plane.parent=thisTransform;
		thisTransform.parent=UIManager.UIManagerScript.npcPlanes;
		NpcPlane01 npcPlane=plane.GetComponent<NpcPlane01>();
		flower=thisTransform.GetComponent<FlowerAttribute>();
		if(flower!=null)
		{
			flower.bullet=npcPlane.bullet;
			flower.bulletPos=npcPlane.bulletPos;
			npcPlane.flower=flower;
			flower.enabled=true;
		}
		path=thisTransform.GetComponent<PlanePath>();
		npcPlane.path=path;
		path.enabled=true;
		Destroy(this);
	}
}
