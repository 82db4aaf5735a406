/*
 * Builds the level track in segments. Each TriggerEnter message attaches the next segment as a
 * child, placed along local Z at the running total of segment lengths. Segments in cycle1 are used
 * once, in order. After that, segments are drawn at random from cycle2 for as long as messages
 * arrive. If cycle2 is empty, the Control script's forward speed is set to 0 instead.
 */
using UnityEngine;

[System.Serializable]
public class Cycle
{
    public Transform obj;
    public float length;
}

public class GeomorphicCycle : MonoBehaviour {

    public Cycle[] cycle1;
    public Cycle[] cycle2;

    public float currentLength;
    private int cycle1Index = 0;
    private int cycle2Index = 0;

    private Transform gameObj;
	
	void TriggerEnter(){
		if(cycle1Index<cycle1.Length){
            // The length is added before placement, so each segment sits at the far end of its own
            // length: lengths 10 then 20 put the segments at z 10 and 30.
            currentLength += cycle1[cycle1Index].length;
			gameObj = Instantiate(cycle1[cycle1Index].obj) as Transform;
			gameObj.parent = transform;
            gameObj.localPosition = new Vector3(0, 0, currentLength);
            gameObj.localScale = Vector3.one;
			cycle1Index += 1;
		}
		else{
            if(cycle2.Length == 0)
            {
                UIManager.UIManagerScript.controlScript.moveSpeed = 0;

                return;
            }
			// Random.Range with ints excludes the upper bound, so any cycle2 entry may be chosen,
			// including repeats.
			cycle2Index = Random.Range(0,cycle2.Length);
            currentLength += cycle2[cycle2Index].length;
            gameObj = Instantiate(cycle2[cycle2Index].obj) as Transform;
			gameObj.parent = transform;
            gameObj.localPosition = new Vector3(0, 0, currentLength);
            gameObj.localScale = Vector3.one;
		}
	}

}
