/*
 * Player shell that flies forward and bursts into three bullets. It bursts after splitTime or at
 * its first enemy hit, whichever comes first. Invoke schedules the timed burst, and the raycast
 * hit calls the same Split directly.
 */
using UnityEngine;

public class PCBullet03 : MonoBehaviour
{
    public GameObject bullet;
    public float speed;
	public int damage;
	private int curDamage;
	public float splitTime = 1;
	protected Transform thisTrans;
	RaycastHit hit;
	LayerMask layer;
	[HideInInspector]public Transform stopPos;
	// Use this for initialization
	void Start ()
	{
		thisTrans = transform;
		layer = 1<<LayerMask.NameToLayer("Enemy");
		// Same reduction as the other bullets: damage minus the facility value, with a floor of 1.
		curDamage = damage - UIManager.gameFacilityValue;
		if(curDamage <= 0)
		{
			curDamage = 1;
		}
	}
	
	//激活时
	void OnEnable()
	{
		// The timer restarts on each pooled activation and is cancelled on disable, so a recycled
		// shell never bursts early.
		Invoke("Split",splitTime);
	}
	
	void OnDisable()
	{
		CancelInvoke("Split");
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
		if(Physics.Raycast(UIManager.UIManagerScript.gameCameraTrans.position,thisTrans.position - UIManager.UIManagerScript.gameCameraTrans.position,out hit,230,layer))
		{
			// Split runs before the damage is sent, so the burst spawns even on the killing hit.
			Split();
			hit.transform.SendMessage("ApplyDamage",curDamage);
		}
	}
	
	//分散攻击
	void Split()
	{
		// Three bullets at the shell's yaw, 30 degrees left and 30 degrees right, all flattened to
		// the y axis.
		ObjectBuffer.InstantiateObject(bullet,thisTrans.position,Quaternion.Euler(0,thisTrans.eulerAngles.y,0));
		ObjectBuffer.InstantiateObject(bullet,thisTrans.position,Quaternion.Euler(0,thisTrans.eulerAngles.y - 30,0));
		ObjectBuffer.InstantiateObject(bullet,thisTrans.position,Quaternion.Euler(0,thisTrans.eulerAngles.y + 30,0));
		// Returning to the pool triggers OnDisable, which cancels any pending timed Split.
		ObjectBuffer.DestroyBufferObject(gameObject);
	}
}
