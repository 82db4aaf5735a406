/*
 * Enemy plane that spins its axi transforms while alive and expires after 15 s. On death it either
 * falls (30% chance) or has its parent destroyed at once. Its shadow is detached in Start and,
 * each LateUpdate, is placed 20 units below with the plane's rotation.
 */
using UnityEngine;

public class NpcPlane01 : NpcPlane 
{
	public Transform shadow;
	public Transform[] axi;
	public GameObject bullet;
	[HideInInspector]
	public PlanePath path;
	float g;
	void Start () 
	{
		Init();
		shadow.parent=null;
	}
	void LateUpdate()
	{
		if(shadow)
		{
			shadow.rotation=thisTransform.rotation;
			shadow.position=new Vector3(thisTransform.position.x,thisTransform.position.y-20,thisTransform.position.z);
		}
	}
	void Update() 
	{
		if(UIManager.UIManagerScript.uiState==UIManager.UISTATE.GameRun)
		{
			switch(state)
			{
				case "move":
				if(PCManager.pcSkill)
				{
					// While the skill flag is set, every frame in this state deals 100 damage.
					ApplyDamage(100);
				}
				for(int i=0;i<axi.Length;i++)
				{
					axi[i].Rotate(Vector3.forward*Time.deltaTime*800);
				}
				Move();
				break;
				case "dead":
				path.enabled=false;
				if(flower)
				{
					flower.enabled=false;
				}
				Destroy(shadow.gameObject);
				if(Random.value<0.3f)
				{
					state="destroy";
				}
				else
				{
					state="destroy1";
				}
				break;
				case "destroy":
				Fall();
				break;
				case "destroy1":
				Destroy(thisTransform.parent.gameObject);
				if(shadow)
				{
					Destroy(shadow.gameObject);
				}
				break;
			}
		}
	}
	void Fall()
	{
		// g rises by one per frame up to 10, so the fall speed ramps over the first ten frames
		// regardless of frame time.
		if(g<10)
		{
			g++;
		}	
		thisTransform.Translate(-Vector3.up*g*Time.deltaTime,Space.World);
		thisTransform.Rotate(thisTransform.forward,Time.deltaTime*180,Space.World);
		thisTransform.Translate(thisTransform.forward*10*Time.deltaTime,Space.World);				
		thisTransform.Rotate(Quaternion.Euler(thisTransform.eulerAngles.x,thisTransform.eulerAngles.y,0) * -Vector3.right,Time.deltaTime*-30,Space.World);
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="PCTag")
		{
			PCManager.PCManagerScript.PCApplyDamage(5);			
			ApplyDamage(5);
		}
	}
	void Move()
	{
		t+=Time.deltaTime;
		if(t>15)
		{
			state="destroy1";
		}
	}
}
