/*
 * Raises PCManager.pcSkill two seconds after enabling and lowers it one second later.
 */
using UnityEngine;

public class Skill02 : MonoBehaviour {

	void OnEnable () 
	{
		Invoke("OnSkill",2);
		
		Invoke("OffSkill",3);
	}
	
	void OnSkill()
	{
		PCManager.pcSkill = true;
	}

	void OffSkill()
	{
		PCManager.pcSkill = false;
	}
}
