/*
 * Gives a damageable part health, a short hit flash and a destruction step that reports the part's
 * name to messageObj through MyDead. mat[0] is the normal look, mat[1] the flash and mat[2] the
 * destroyed look.
 */
using UnityEngine;
using System.Collections;

public class BoxCollision : MonoBehaviour
{
	public Transform messageObj;
	public float maxBlood;
	public MeshRenderer[] myRender;
	public Material[] mat;
	public FlowerAttribute flower;
	public GameObject explosion;
	public Transform explosionPos;
	public GameObject smoke;
	float currentBlood;
	bool isFlash;
	GameObject thisObj;

	void Start()
	{
		currentBlood=maxBlood;
		isFlash=false;
		if(explosionPos==null)
		{
			explosionPos=transform;
		}
		if(flower==null)
		{
			flower=transform.GetComponent<FlowerAttribute>();
		}
		thisObj=gameObject;
	}
	void Update()
	{
		// While the skill flag is set, every frame deals 50 damage, but only to parts still on
		// layer 8.
		if(PCManager.pcSkill&&thisObj.layer==8)
		{
			ApplyDamage(50);
		}
	}
	void ApplyDamage(int damage)
	{
		if(currentBlood>0)
		{
			Flash();
			currentBlood-=damage;
			
		}
		if(currentBlood<=0)
		{
			// Stopping the flash first keeps its pending restore to mat[0] from overwriting
			// mat[2].
			StopCoroutine("FlashChange");
			if(explosion)
			{
				Instantiate(explosion,explosionPos.position,Quaternion.identity);
			}
			for(int i=0;i<myRender.Length;i++)
			{
				myRender[i].material=mat[2];
			}
			
			// Moving the part to layer 0 ends the per-frame skill damage in Update.
			gameObject.layer=0;
			if(flower!=null)
			{
				flower.enabled=false;
			}
			messageObj.SendMessage("MyDead",gameObject.name,SendMessageOptions.RequireReceiver);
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
