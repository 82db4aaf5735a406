/*
 * Pushes the level-advancing object forward along world Z every late update, while levels are
 * being selected or the game is running. During play, when the player is shooting and sits in the
 * outer quarter of the screen, it also slides this object toward that side at 15 units per second,
 * so the view follows the player.
 */
using UnityEngine;

public class Control : MonoBehaviour {
	private float ShakeDistance = 0;
	public float moveSpeed = 3;
	private Transform thisTransform;
	void Start(){
		thisTransform = transform;
	}

	void LateUpdate(){
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.SelectLevels){
			thisTransform.Translate(Vector3.forward*moveSpeed*Time.deltaTime,Space.World);
		}
		else if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun){
			thisTransform.Translate(Vector3.forward*moveSpeed*Time.deltaTime,Space.World);
			if(PCManager.PCManagerScript.pcState == PCManager.PCSTATE.shoot){
				Vector3 vec = Camera.mainCamera.WorldToScreenPoint(PCManager.PCManagerScript.pcObj.position);
				// ShakeDistance holds the total sideways drift and caps it near ±5, which takes
				// about a third of a second at 15 per second; the check runs before each step, so
				// the final step can go slightly past 5.
				if(vec.x < Screen.width * 0.25f && ShakeDistance > -5){
					ShakeDistance -= Time.deltaTime*15;
					thisTransform.Translate(-thisTransform.right.normalized*15*Time.deltaTime,Space.World);
				}
				if(vec.x > Screen.width * 0.75f && ShakeDistance < 5){
					ShakeDistance += Time.deltaTime*15;
					thisTransform.Translate(thisTransform.right.normalized*15*Time.deltaTime,Space.World);
				}
			}
		}
	}
}
