/*
 * After a 0.5 s delay, spawns a random planeList prefab every 4 s starting at once, and a random
 * planeList1 prefab every 8 s starting at 8 s. Nothing here cancels these repeats.
 */
using UnityEngine;
using System.Collections;

public class NpcCreate1 : MonoBehaviour 
{
	public Transform[] planeList;
    public Transform[] planeList1;
    Transform thisTransform;

	IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        thisTransform = transform;
        InvokeRepeating("CreatePlane", 0, 4);
        InvokeRepeating("CreatePlane1", 8,8);
    }
    void CreatePlane()
    {
        int a = Random.Range(0, planeList.Length);
        Transform plane = Instantiate(planeList[a]) as Transform;
        plane.parent = thisTransform;
        // The prefab's world pose is reused as a local offset under this spawner.
        plane.localPosition = planeList[a].position;
        plane.localRotation = planeList[a].rotation;
    }
    void CreatePlane1()
    {
        int a = Random.Range(0, planeList1.Length);
        Transform plane = Instantiate(planeList1[a]) as Transform;
        plane.parent = thisTransform;
        plane.localPosition = planeList1[a].position;
        plane.localRotation = planeList1[a].rotation;
    }
}
