/*
 * At start, spawns one randomly picked prefab from propObj through the pool at this position, then
 * removes itself.
 */
using UnityEngine;

public class RandomProps : MonoBehaviour
{
    public GameObject[] propObj;

    private void Start()
    {
        ObjectBuffer.InstantiateObject(propObj[Random.Range(0, propObj.Length)], transform.position, Quaternion.identity);

        Destroy(gameObject);
    }
}
