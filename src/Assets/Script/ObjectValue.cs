/*
 * Exposes the boss blood values of the most recently started instance through a static field.
 */
using UnityEngine;

public class ObjectValue : MonoBehaviour {
	
	public int[] bossBlood;
	
	public static ObjectValue objValue;
	void Start(){
		objValue = this;
	}
	
}
