/*
 * Player bullet that flies straight ahead while the game runs. Each frame it checks for an enemy
 * behind it as seen from the camera. A hit or leaving the top of the screen returns it to
 * ObjectBuffer.
 */
using UnityEngine;

public class PCBullet01 : MonoBehaviour
{
    public float speed;
	public int damage;
	private int curDamage;
	protected Transform thisTrans;
	RaycastHit hit;
	LayerMask layer;
	// Use this for initialization
	void Start ()
	{
		thisTrans = transform;
		layer = 1<<LayerMask.NameToLayer("Enemy");
		// Damage is lowered by the game's facility value with a floor of 1. Example: damage 3 and
		// value 5 give -2, which becomes 1.
		curDamage = damage - UIManager.gameFacilityValue;
		if(curDamage <= 0)
		{
			curDamage = 1;
		}
	}
	
	//激活时
	void OnEnable()
	{
		// The screen check runs once a second, starting one second after each activation.
		// OnDisable cancels it, so pooled reuse never stacks calls.
		InvokeRepeating("OutScreen",1,1);
	}
	
	void OnDisable()
	{
		CancelInvoke("OutScreen");
	}
	
	//判断是否出屏幕
	void OutScreen()
	{
		// The bullet is removed once it reaches 80% of the screen height.
		if(UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTrans.position).y >= Screen.height*0.8f)
		{
			ObjectBuffer.DestroyBufferObject(gameObject);
		}
	}
	
	void Update ()
	{
		if(UIManager.UIManagerScript.uiState == UIManager.UISTATE.GameRun)
		{
			thisTrans.Translate(Vector3.forward* Time.deltaTime *speed);
			rayTest();
		}
	}
	
	//射线测试
	void rayTest()
	{
		// The ray runs from the camera through the bullet, up to 230 units, only on the Enemy
		// layer, so hits follow the on-screen overlap.
		if(Physics.Raycast(UIManager.UIManagerScript.gameCameraTrans.position,thisTrans.position - UIManager.UIManagerScript.gameCameraTrans.position,out hit,230,layer))
		{
			hit.transform.SendMessage("ApplyDamage",curDamage);
			ObjectBuffer.DestroyBufferObject(gameObject);
		}
	}
}
