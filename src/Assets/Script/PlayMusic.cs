/*
 * Plays the assigned clip once at start, at volume 0.6, through UIManager, which skips it when
 * sound is off.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour {
	
	public AudioClip Audio;
	
	void Start(){
		
		if(Audio)UIManager.PlaySound(Audio,0.6f);
		
	}
}
