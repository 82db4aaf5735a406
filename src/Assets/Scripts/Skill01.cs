/*
 * Skill sweep that flies forward at 35 units per second, each frame damages layer 8 objects hit by
 * 25 rays cast from the game camera across its width, and deactivates once it passes the top of
 * the screen.
 */
using UnityEngine;

public class Skill01 : MonoBehaviour
{

	private Transform thisTransform;
	
	private RaycastHit hit;
	
	LayerMask layer;
	
	// Use this for initialization
	void Start () 
	{
		thisTransform = transform;
	}
	
	void OnEnable()
	{
		InvokeRepeating("OutScreen",1,1);
	}

	void OutScreen()
	{
		if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position).y >= Screen.height)
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		thisTransform.Translate(Vector3.forward * Time.deltaTime * 35, Space.World);
	
		for(int i = 0; i < 25; i++)
		{
			// Points run from x-25 to x+23 in steps of 2.
			rayTest(new Vector3(thisTransform.position.x -25 + i*2, thisTransform.position.y, thisTransform.position.z));
		}
	}
	
	void rayTest(Vector3 pos)
	{
		if(Physics.Raycast(UIManager.UIManagerScript.gameCameraTrans.position, pos - UIManager.UIManagerScript.gameCameraTrans.position, out hit, 230 ,1 << 8))
		{
			print(hit.collider.gameObject);
			hit.transform.SendMessage("ApplyDamage",80);
		}
	}
}
