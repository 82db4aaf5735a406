/*
 * Marker that, once its screen y falls below screenPos of the screen height (checked every
 * second), spawns a tank for createType 1 or a battery for createType 2 and then destroys itself.
 * Any other createType spawns nothing. The flower is moved onto the new object and given its
 * bulletPos, so flower must be set for either type.
 */
using UnityEngine;

public class CreateTank : MonoBehaviour 
{
	public Transform prefab;
	public float moveSpeed;
	public float screenPos;
	public FlowerAttribute flower;
	public Transform[] movePos;
	public int createType;
	public bool isLookPC=true;
	public float thisAngle=150;
	Vector3[] pos;
	Transform thisTransform;
	void Start () 
	{
		thisTransform=transform;
		if(createType==1)
		{
			// Waypoint positions are copied only for tanks, as world positions at Start.
			pos=new Vector3[movePos.Length];
			for(int i=0;i<pos.Length;i++)
			{
				pos[i]=movePos[i].position;
			}
		}
		InvokeRepeating("CheckPos",1,1);
	}
	void CheckPos()
	{
		// Screen y counts up from the bottom of the screen.
		if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y<Screen.height*screenPos)
		{
			if(createType==1)
			{
				TankCreate();
			}
			else if(createType==2)
			{
				BatteryCreate();
			}
			Destroy(gameObject);
		}
	}
	void TankCreate()
	{
		Transform tank=Instantiate(prefab,thisTransform.position,thisTransform.rotation) as Transform;
		NpcTank npcTank=tank.GetComponent<NpcTank>();
		npcTank.InitValue(pos,moveSpeed);
		flower.transform.parent=tank;
		flower.bulletPos=npcTank.bulletPos;
		npcTank.flower=flower;
		tank.parent=UIManager.UIManagerScript.npcTanks;
	}
	void BatteryCreate()
	{
		Transform battery=Instantiate(prefab,thisTransform.position,thisTransform.rotation) as Transform;
		NpcBattery npcBattery=battery.GetComponent<NpcBattery>();
		npcBattery.isLookPC=isLookPC;
		npcBattery.thisAngle=thisAngle;
		flower.transform.parent=battery;
		flower.bulletPos=npcBattery.bulletPos;
		npcBattery.flower=flower;
		battery.parent=UIManager.UIManagerScript.npcTanks;
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="TriggerEnter")
		{
			enabled=true;
		}
	}
}
