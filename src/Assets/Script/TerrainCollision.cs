/*
 * Acts as a trigger that removes enemies touching it. An object named Boss has its parent
 * destroyed, with the optional effect placed by CountTarget. Any object tagged NpcPlaneTag has its
 * parent destroyed, with an effect at the object's own position.
 */
using UnityEngine;

public class TerrainCollision : MonoBehaviour
{
    public GameObject destroyParticle;
    public GameObject destroyParticle1;

    private Transform thisTransform;

    private Ray ray;
    private float a, h;
	void Start(){
		thisTransform = transform;	
	}
	
    public void OnTriggerEnter(Collider other)
    {

        if (other.name == "Boss")
        {
            if (destroyParticle1)
                Instantiate(destroyParticle1, CountTarget(other.transform), Quaternion.identity);
            Destroy(other.gameObject.transform.parent.gameObject);

        }
        else if (other.tag == "NpcPlaneTag")
        {
            if (destroyParticle)
                Instantiate(destroyParticle, other.transform.position, Quaternion.identity);
            Destroy(other.transform.parent.gameObject);
        }
        
    }
	void FixedUpdate(){
		thisTransform.position += Vector3.up*0;
	}
	
    public Vector3 CountTarget(Transform tra)
    {
        // Casts from the game camera toward the target, so UIManager.Init must already have set
        // gameCameraTrans.
        ray = new Ray(UIManager.UIManagerScript.gameCameraTrans.position, (tra.position - UIManager.UIManagerScript.gameCameraTrans.position));
        a = Vector3.Angle(ray.direction, Vector3.down);
        h = 10f;
        // Walks along the ray until it has dropped 10 units. For a ray 60° from straight down, the
        // distance is 10 / cos 60° = 20.
        return ray.GetPoint(h / Mathf.Cos((a / 180) * Mathf.PI));
    }
}
