/*
 * Gives a boat health, a hit flash and a one-time destruction that leaves smoke. OnDestroy removes
 * that smoke along with the boat. The enabled flag doubles as the alive marker.
 */
using UnityEngine;
using System.Collections;

public class BoatCollision : MonoBehaviour {
	public Transform[] bulletPos;
	public float maxBlood;
	public MeshRenderer[] myRender;
	public Material[] mat;
	public FlowerAttribute flower;
	public GameObject explosion;
	public GameObject smoking;
	public Transform explosionPos;
	GameObject smokingObj;
	bool isFlash;
	void Start () 
	{
		isFlash=false;
		if(explosionPos==null)
		{
			explosionPos=transform;
		}
		if(flower==null)
		{
			flower=transform.GetComponent<FlowerAttribute>();
		}
	}
	
	void Update()
	{
		// While the skill flag is set, every frame deals 100 damage. Disabling the component on
		// death stops this.
		if(PCManager.pcSkill)
		{
			ApplyDamage(100);
		}
	}
	void OnDestroy()
	{
		if(smokingObj)
		{
			Destroy(smokingObj);
		}
	}
	void ApplyDamage(int damage)
	{
		if(maxBlood>0)
		{
			Flash();
			maxBlood-=damage;		
		}
		if(maxBlood<=0)
		{
			// Disabling the component stops Update, and any later damage call returns here, so the
			// death effects run once.
			if(!enabled)
			{
				return;
			}
			enabled=false;
			gameObject.layer=0;
			StopCoroutine("FlashChange");
			if(explosion)
			{
				Instantiate(explosion,explosionPos.position,Quaternion.identity);
			}
			if(smoking)
			{
				smokingObj=Instantiate(smoking,explosionPos.position,Quaternion.identity) as GameObject;
			}
			for(int i=0;i<myRender.Length;i++)
			{
				// mat[2] replaces the look. Stopping the flash beforehand keeps mat[0] from coming
				// back.
				myRender[i].material=mat[2];
			}
			if(flower!=null)
			{
				flower.enabled=false;
			}
		}
	}
	void Flash()
    {
        if (!isFlash)
        {
            isFlash = true;
            StartCoroutine("FlashChange");
        }
    }
	
	
	IEnumerator FlashChange()
    {
		for(int i=0;i<myRender.Length;i++)
		{
			myRender[i].material=mat[1];
		}
        yield return new WaitForSeconds(0.1f);
		for(int i=0;i<myRender.Length;i++)
		{
			myRender[i].material=mat[0];
		}
        isFlash = false;
    }
}
