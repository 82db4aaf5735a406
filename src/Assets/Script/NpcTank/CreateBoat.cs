/*
 * Marker that checks once a second, starting one second in, whether its screen y has dropped below
 * screenPos of the screen height. For example, 0.8 on a 1080-pixel screen triggers below y 864. It
 * then spawns the boat with its speed, the waypoint positions captured in Start and the flowers
 * reparented to it, and destroys itself.
 */
using UnityEngine;

public class CreateBoat : MonoBehaviour 
{
	
	public Transform prefab;
	public float moveSpeed;
	public float screenPos;
	public FlowerAttribute[] flower;
	public Transform[] movePos;
	Vector3[] pos;
	Transform thisTransform;
	void Start () 
	{
		thisTransform=transform;
		pos=new Vector3[movePos.Length];
		for(int i=0;i<pos.Length;i++)
		{
			pos[i]=movePos[i].position;
		}
		InvokeRepeating("CheckPos",1,1);
	}
	void CheckPos()
	{
		if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y<Screen.height*screenPos)
		{
			BoatCreate();
			Destroy(gameObject);
		}
	}
	void BoatCreate()
	{
		Transform boat=Instantiate(prefab,thisTransform.position,thisTransform.rotation) as Transform;
		NpcBoat npcBoat=boat.GetComponent<NpcBoat>();
		npcBoat.moveSpeed=moveSpeed;
		npcBoat.movePos=pos;
		npcBoat.flower=flower;
		for(int i=0;i<flower.Length;i++)
		{
			flower[i].transform.parent=boat;
		}	
		boat.parent=UIManager.UIManagerScript.npcTanks;
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="TriggerEnter")
		{
			enabled=true;
		}
	}
}
