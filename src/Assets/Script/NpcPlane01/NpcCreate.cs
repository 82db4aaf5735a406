/*
 * Spawns enemy waves from two independent timed lists, and spawns the boss after bossTime seconds
 * if a boss prefab is set. Each plane becomes a child of this object, and the prefab's stored pose
 * is read as a local offset.
 */
using UnityEngine;
using System.Collections;

public class NpcCreate : MonoBehaviour 
{
	public Transform boss;
	public bool bossPos;
	public float bossTime=180;
	public Transform[] planeList;
    public float[] time;
    public Transform[] planeList1;
    public float[] time1;
	Transform thisTransform;
	
	IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        thisTransform = transform;
		if(boss)
		{
			Invoke("CreateBoss",bossTime);
		}
        StartCoroutine(CreatePlane());
        StartCoroutine(CreatePlane1());
    }
	IEnumerator CreatePlane()
    {
        yield return new WaitForSeconds(0);
        // time holds the gaps between spawns, not absolute times. For example, {2, 3} spawns about
        // 2 s and 5 s after the coroutine starts, picking a random prefab each time.
        for (int i = 0; i < time.Length; i++)
        {
            yield return new WaitForSeconds(time[i]);
            int a = Random.Range(0, planeList.Length);
            Transform plane = Instantiate(planeList[a])as Transform;
            plane.parent = thisTransform;
            plane.localPosition = planeList[a].position;
            plane.localRotation = planeList[a].rotation;
        }
    }
    IEnumerator CreatePlane1()
    {
        yield return new WaitForSeconds(0);
        for (int i = 0; i < time1.Length; i++)
        {
            yield return new WaitForSeconds(time1[i]);
            int a = Random.Range(0, planeList1.Length);
            Transform plane = Instantiate(planeList1[a]) as Transform;
            plane.parent = thisTransform;
            plane.localPosition = planeList1[a].position;
            plane.localRotation = planeList1[a].rotation;
        }
    }
    void CreateBoss()
    {
        Transform bossTrans=Instantiate(boss) as Transform;
        Vector3 controlPos=UIManager.UIManagerScript.control.position;
        Vector3 bossPosition=boss.position;
        if(bossPos)
        {
            bossTrans.position=bossPosition;
        }
        else
        {
			// Keeps the prefab's x and y but offsets its z from the control's current z. A prefab
			// z of 50 with the control at z 200 gives 250.
			bossTrans.position=new Vector3(bossPosition.x,bossPosition.y,controlPos.z+bossPosition.z);
        }
    }
}
