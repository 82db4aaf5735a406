/*
 * Each frame, casts a ray from the game camera through every particle, up to 1000 units. If the
 * first hit is tagged PCTag, the player takes Demage and that particle's energy is zeroed. The
 * array is written back because particles returns a copy.
 */
using UnityEngine;

public class ParticleCollider : MonoBehaviour {
	Transform _thisTransform;
	public int Demage=5;
	Particle[] particle;
	RaycastHit hit;
	
	void Start () {
		_thisTransform = transform;
	}
	
	
	void Update () {
		rayTest();
	}
	void rayTest() {
		particle = _thisTransform.particleEmitter.particles;
		for (int i=0; i<particle.Length; i++) {
			if (Physics.Raycast(UIManager.UIManagerScript.gameCameraTrans.position,particle[i].position-UIManager.UIManagerScript.gameCameraTrans.position,out hit,1000)) {
				if (hit.collider.tag=="PCTag") {
					PCManager.PCManagerScript.PCApplyDamage(Demage);
					particle[i].energy=0;
					_thisTransform.particleEmitter.particles=particle;
				}
			}		
		}
	}
}
