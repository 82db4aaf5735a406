/*
 * Drives a pickup during gameplay. Each frame it drifts forward and spins its child parts in a
 * pattern chosen by type. Once the player's trigger has touched it, it homes in on the player.
 * Within 2 units of the player it applies its reward by type (health, weapon type, fire level,
 * wingman or gold), shows a floating text effect over itself, plays its sound and goes back to the
 * object pool. Type 2 cycles which fire renderer is visible, and the one showing at pickup decides
 * the weapon type granted.
 */
using UnityEngine;

public class Props : MonoBehaviour{
	
	public Transform textEffect;
	public MeshRenderer[] fireRender;
	public Transform[] props;
	/// <summary>
	/// Chooses both the animation (6, 2, or anything else) and the reward in DestroyThis; values
	/// outside 0–6 still animate but grant no reward.
	/// </summary>
	public int type;
	
	public AudioClip Audio;
	
	/// <summary>
	/// Set by the player's first trigger contact and not cleared anywhere in this class.
	/// </summary>
	private bool startMove = false;
	
	private Transform thisTransform;
	
	void Start(){
		thisTransform = transform;
		if(type == 2){
			fireRender[0].enabled = true;
		}
	}
	
	void Update(){
		if(UIManager.UIManagerScript.uiState != UIManager.UISTATE.GameRun){
			return;
		}
		thisTransform.Translate(Vector3.forward*4*Time.deltaTime);
		if(type == 6){
			PropMove2();
		}
		else if(type == 2){
			PropMove3();
		}
		else{
			PropMove1();
		}
		// Once touched, the prop moves toward the player at 10 units per second. The pcObj check
		// skips this while no player object exists.
		if(startMove && PCManager.PCManagerScript.pcObj){
			thisTransform.Translate((PCManager.PCManagerScript.pcObj.position-thisTransform.position).normalized*Time.deltaTime*10);
			if(Vector3.Distance(PCManager.PCManagerScript.pcObj.position,thisTransform.position)<2){
				DestroyThis();
			}
		}
	}
	
	/// <summary>
	/// scale pulses between 0 and 2 (PingPong of time×2 over length 2, one full cycle every 2
	/// seconds); t collects time for the type 2 fire switch.
	/// </summary>
	private float scale,t;
	private int fireIndex = 0;
	private void PropMove1(){
		scale = Mathf.PingPong(Time.time*2,2);
		props[0].localScale = new Vector3(scale,1,scale);
		props[1].Rotate(Vector3.forward*Time.deltaTime*150);
		props[2].Rotate(Vector3.right*Time.deltaTime*150);
		props[3].Rotate(Vector3.up*Time.deltaTime*150);
		props[4].Rotate(Vector3.forward*Time.deltaTime*-150);
	}
	
	private void PropMove2(){
		props[0].Rotate(Vector3.forward*Time.deltaTime*-150);
	}
	
	private void PropMove3(){
		props[0].Rotate(Vector3.forward*Time.deltaTime*150);
		props[1].Rotate(Vector3.right*Time.deltaTime*150);
		props[2].Rotate(Vector3.up*Time.deltaTime*150);
		t += Time.deltaTime;
		// Every 4 seconds it moves to the next of three fire renderers, wrapping 2 back to 0, and
		// shows only that one; Start has already shown renderer 0.
		if(t>4){
			t = 0;
			fireIndex += 1;
			if(fireIndex>=3)fireIndex = 0;
			for(int i=0;i<fireRender.Length;i++){
				if(i == fireIndex){
					fireRender[i].enabled = true;
				}
				else{
					fireRender[i].enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Converts the prop's game-camera screen position into UI camera world space, so the text
	/// effect appears over the prop; z is forced to 0.
	/// </summary>
	private void ScreenPos(){
		Vector3 vec1 = UIManager.UIManagerScript.gameCamera.WorldToScreenPoint(thisTransform.position);
		Vector3 vec2 = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(vec1);
		Transform obj = Instantiate(textEffect)as Transform;
		obj.parent = UIManager.UIManagerScript.texEffectsParent;
		obj.position = new  Vector3(vec2.x,vec2.y,0);
	}
	
	/// <summary>
	/// Type 2 grants the weapon type of the renderer showing at pickup; for example, fireIndex is 1
	/// after one 4-second switch.
	/// </summary>
	private void DestroyThis(){
		switch(type){
			case 0:
			PCManager.AddBlood(30);
			break;
			case 1:
			PCManager.AddBlood(70);
			break;
			case 2:
			PCManager.PCManagerScript.SetType(fireIndex);
			
			break;
			case 3:
			PCManager.PCManagerScript.FireUp();
			break;
			case 4:
			PCManager.PCManagerScript.Wingman01(0);
			break;
			case 5:
			PCManager.PCManagerScript.Wingman01(1);
			break;
			case 6:
			UIManager.AddGold(10);
			break;
		}
		ScreenPos();
		// Gold pickups (type 6) make no sound.
		if(type != 6 && Audio)UIManager.PlaySound(Audio,0.6f);
		// Goes through the pool, so a pooled prop is deactivated rather than destroyed.
		ObjectBuffer.DestroyBufferObject(gameObject);
	}
	
	/// <summary>
	/// Only the first touch from the player matters; later touches leave the flag as it is.
	/// </summary>
	public void OnTriggerEnter(Collider other){
		if(other.tag == "PCTag" && !startMove){
			startMove = true;
		}
	}
	
}
