/*
 * Tells the parent object when a TriggerEnter-tagged trigger is hit, and destroys itself on a
 * TriggerExit one.
 */
using UnityEngine;

public class Collision : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		if(other.tag == "TriggerEnter"){
			transform.parent.SendMessage("TriggerEnter");
		}
		if(other.tag == "TriggerExit"){
			Destroy(gameObject);
		}
	}
}
