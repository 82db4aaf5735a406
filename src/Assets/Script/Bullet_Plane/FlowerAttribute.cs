/*
 * Holds the settings shared by every fire pattern and the re-arm handshake between patterns.
 * CountTarget projects a transform onto a fixed depth below the game camera.
 */
using UnityEngine;

public class FlowerAttribute : MonoBehaviour 
{
	public int num = 1;
	public GameObject bullet;
	public GameObject bullet2;
	public Transform[] bulletPos;
	public float shootTime;
	public float intervalTime;
	public float numTime;
	public GameObject effects;
	/// <summary>
	/// Starts true, so the first Update of a pattern launches a volley right away.
	/// </summary>
	protected bool isShoot = true;
	protected Transform thisTrans;
	protected GameObject thisObj;
	protected GameObject curBullet;
	
	public void Init()
	{
		if(thisTrans == null)
		{
			thisTrans = transform;
		}
		if(thisObj == null)
		{
			thisObj = thisTrans.gameObject;
		}
	}
	
	/// <summary>
	/// A volley that ended while disabled leaves isShoot false, so enabling re-arms the loop.
	/// Coroutines keep running on a disabled component, which is why the patterns check enabled
	/// before spawning.
	/// </summary>
	public void OnEnable()
	{
		if(!isShoot)
		{
			isShoot = true;
		}
	}
	
	//计算目标机的位置
	Ray ray;
	float a,h;
	public Vector3 CountTarget(Transform tra)
	{
		//计算
		ray = new Ray(UIManager.UIManagerScript.gameCameraTrans.position,tra.position - UIManager.UIManagerScript.gameCameraTrans.position);
		a = Vector3.Angle(ray.direction,Vector3.down);
		h = 30;
		// Cosine of the angle to straight down turns the 30 unit vertical drop into a distance
		// along the ray. Example: a = 60°, distance 60, landing 30 units below the camera.
		return ray.GetPoint(h/Mathf.Cos(a/180*Mathf.PI));
	}
}
