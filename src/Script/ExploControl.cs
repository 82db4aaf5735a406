/*
 * Plays an explosion. It sounds the clip, then spawns each configured part after that part's own
 * delay. It destroys itself half a second after the latest-ending legacy particle emitter should
 * have finished; parts without an emitter don't extend this.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One timed piece of an explosion, spawned delay seconds after start and raised by yOffset above
/// the controller.
/// </summary>
[System.Serializable]
public class ExplosionPart
{
    public GameObject gameObject;
    public float delay;
    public bool hqOnly = false;
    public float yOffset = 0;
}

public class ExploControl : MonoBehaviour

{

    public ExplosionPart[] ambientEmitters;
    public AudioClip exploClip;
    public float volume = 1;
    void Start()
    {
        float delta = 0;
        if (exploClip)
            UIManager.PlaySound(exploClip, volume);
        for (int i = 0; i < ambientEmitters.Length; i++)
        {
            StartCoroutine(InstantiateDelayed(ambientEmitters[i]));

            // Lifetime follows the part that ends last: a delay of 1 plus maxEnergy of 2 gives 3,
            // so the object is destroyed at 3.5 seconds.
            if (ambientEmitters[i].gameObject.particleEmitter)
                delta = Mathf.Max(delta, ambientEmitters[i].delay + ambientEmitters[i].gameObject.particleEmitter.maxEnergy);

        }
        Destroy(gameObject, delta + 0.5f);
    }

    IEnumerator InstantiateDelayed(ExplosionPart go)
    {


        yield return new WaitForSeconds(go.delay);

        Instantiate(go.gameObject, transform.position + Vector3.up * go.yOffset, Quaternion.identity);



    }
}
