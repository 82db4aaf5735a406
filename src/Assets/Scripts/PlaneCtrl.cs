/*
 * Steers the player's plane toward the last valid touch or mouse point, tilts its child model, and
 * flashes its renderers when PCManager reports a hit. PCManager switches the FlowerAttribute
 * chains in fireType on and off by level and type.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One weapon type's firing chains, one array per fire level 0 to 3.
/// </summary>
[System.Serializable]
public class FireType
{
	public FlowerAttribute[] fire01;
	
	public FlowerAttribute[] fire02;

	public FlowerAttribute[] fire03;
	
	public FlowerAttribute[] fire04;
}

public class PlaneCtrl : MonoBehaviour 
{
	// 改变材质的对象
	public MeshRenderer[] myRender;
	
	// 改变的材质
	public Material[] mat;
	
	public FireType[] fireType;

	// 飞机伸缩
	public Transform rotate;
	
	// 自身的transform属性
	private Transform thisTransform;
	
	// 临时的触碰点
	private Vector2 temp_touchPoint;
	
	// 闪烁位
	private bool isFlash;
	
	private float _preAngle;
	private float _angle;
	
	// 滑向量
	private Vector3 slope;
	
	void Start ()
	{
		thisTransform = transform;
		
		// Until the first input, the plane heads for the screen's horizontal centre at 20% of its
		// height.
		temp_touchPoint.x = Screen.width * 0.5f;
		temp_touchPoint.y = Screen.height * 0.2f;
	}
	
	//开始闪烁
	public void Flash()
	{
		// isFlash blocks overlapping flashes; renderers show mat[1] for 0.1 s, then mat[0].
		if(!isFlash)
		{
			isFlash = true;
			
			StartCoroutine("FlashChange");
		}
	}
	
	//闪烁效果
	IEnumerator FlashChange()
	{
		
		int ii = 0;
		while(ii < myRender.Length)
		{
			myRender[ii].material = mat[1];
			ii++;
		}

		yield return new WaitForSeconds(0.1f); 

		int i = 0;
		while(i < myRender.Length)
		{
			myRender[i].material = mat[0];
			i++;
		}

		isFlash = false;
	}
	
	void Update () 
	{
		if(!UIManager.stopMove)
		{
			Ctrl1();
		}
	}
	
	// 这种玩法比较灵活多变
	void Ctrl()
	{
		// 寻找触碰点的位置，分别对应电脑和手机
		if(Input.touchCount > 0)
		{
			temp_touchPoint.x = Input.GetTouch(0).position.x;
			temp_touchPoint.y = Input.GetTouch(0).position.y + Screen.height * 0.1f;
		}
		else if(Input.GetMouseButton(0))
		{
			temp_touchPoint.x = Input.mousePosition.x;
			temp_touchPoint.y = Input.mousePosition.y + Screen.height * 0.1f;
		}

		// 飞机当前的屏幕坐标
		Vector3 planePos = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);

		Vector3 offset = new Vector3();
		
		offset.x = 0.04f * ((temp_touchPoint.y - planePos.y) / Screen.height);
		offset.z = -0.04f * ((temp_touchPoint.x - planePos.x) / Screen.width);
		offset.y = 0.0f;
		
		_angle = (temp_touchPoint.x - planePos.x) / Screen.width * 50 * 4 ;

		if(_angle > 80)
		{
			_angle = 80;
		}

		// 执行动画
		if(Mathf.Abs(_angle) > Mathf.Abs(_preAngle))
		{
			thisTransform.rotation = Quaternion.Slerp(
				thisTransform.rotation, 
				Quaternion.Euler(
				thisTransform.rotation.eulerAngles.x,
				thisTransform.rotation.eulerAngles.y, 
				-_angle), Time.deltaTime * 20);
		}
		else
		{
			thisTransform.rotation = Quaternion.Slerp(
				thisTransform.rotation, 
				Quaternion.Euler(
				thisTransform.rotation.eulerAngles.x,
				thisTransform.rotation.eulerAngles.y, 
				-_angle), Time.deltaTime * 10);
		}

		
		
		thisTransform.position += -thisTransform.parent.right * offset.z * Time.deltaTime * 1800 ;
		
		thisTransform.position += thisTransform.forward * offset.x * Time.deltaTime * 1800;

		// 更新
		_preAngle = _angle;
	}
	
	
	// 3d play as a fix desk games
	void Ctrl1()
	{
		if(Input.touchCount > 0)
		{
			// Only a moving touch updates the target; a touch held still keeps the last point.
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{			
				// Touches in the top 15% of the screen are ignored, and the stored point is raised
				// by 10% of screen height, so the plane settles above the finger.
				if(Input.GetTouch(0).position.y <= Screen.height * 0.85f)
				{
					temp_touchPoint.x = Input.GetTouch(0).position.x;
					temp_touchPoint.y = Input.GetTouch(0).position.y + Screen.height * 0.1f;
				}
			}
		}
		else if(Input.GetMouseButton(0))
		{
			if(Input.mousePosition.y <= Screen.height * 0.85f)
			{
				temp_touchPoint.x = Input.mousePosition.x;
				temp_touchPoint.y = Input.mousePosition.y + Screen.height * 0.1f;
			}
		}

		// 飞机当前的屏幕坐标
		Vector3 planePos = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position);

		// Offsets are divided by screen size, so speed and tilt shrink as the plane nears the
		// target.
		slope.x = (temp_touchPoint.y - planePos.y) / Screen.height;
		slope.z = (temp_touchPoint.x - planePos.x) / Screen.width;


		// Pitch target is slope.x*80 and roll -slope.z*200: a target a quarter screen to the right
		// rolls toward -50 degrees.
		rotate.rotation = Quaternion.Slerp(rotate.rotation, Quaternion.Euler( slope.x * 80, 0, -slope.z * 200), Time.deltaTime * 20);


		// The same offset moves the plane along world axes: slope.z 0.25 gives 37.5 units per
		// second along x.
		thisTransform.position += new Vector3(slope.z, 0, slope.x) * Time.deltaTime * 150 ;
	}
}
