/*
 * Moves the object forward along world Z at moveSpeed units per second, but only while the game is
 * running.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	public float moveSpeed;
	private Transform thisTransform;
    void Start()
    {
		thisTransform = transform;
    }
	
	void LateUpdate(){
        if (UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
        {
			thisTransform.Translate(Vector3.forward*moveSpeed*Time.deltaTime,Space.World);
		}
	}
}
