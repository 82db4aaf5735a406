/*
 * Pools prefab instances. At Awake, each Buffer creates bufferSize inactive copies under its own
 * parent object, and a hash maps each prefab to its Buffer. InstantiateObject takes a free copy,
 * places it and activates it; when every copy is busy, it uses an extra copy named CanDestroy
 * instead. DestroyBufferObject tells the two apart by that name: it deactivates pooled copies and
 * destroys the extra ones.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The pool for one prefab. objects has a fixed length of bufferSize, and index is where the next
/// search starts.
/// </summary>
[System.Serializable]
public class Buffer
{
    public GameObject prefab;
    /// <summary>
    /// Must be at least 1, because GetGameObject indexes objects and takes the modulo by this size.
    /// </summary>
    public int bufferSize;
    
    private GameObject[] objects;
    private int index = 0;
    
    [HideInInspector]
    public GameObject obj;
    [HideInInspector]
    public GameObject objParent;
    
    public void Init()
    {
        objects = new GameObject[bufferSize];

        objParent = new GameObject(prefab.name);

        for (int i = 0; i < bufferSize; ++i)
        {
            objects[i] = Object.Instantiate(prefab) as GameObject;
            
            objects[i].transform.parent = objParent.transform;
            
            objects[i].SetActiveRecursively(false);
        }
    }

    public GameObject GetGameObject()
    {
        // Scans round-robin from index, checking at most bufferSize slots, and stops at the first
        // inactive object with index still on that slot.
        for (int i = 0; i < bufferSize; ++i)
        {
            obj = objects[index];
            if (!obj.active)
            {
                break;
            }

            index = (index + 1) % bufferSize;
        }

        // Every slot is busy, so an extra copy is made outside the array; its CanDestroy name
        // marks it for real destruction on release.
        if (obj.active)
        {
            obj = Object.Instantiate(prefab) as GameObject;

            obj.SetActiveRecursively(false);
            
            obj.name = "CanDestroy";

            obj.transform.parent = objParent.transform;

            return obj;
        }

        // Moves past the slot just handed out: with size 3 and slot 1 free, the next search starts
        // at 2.
        index = (index + 1) % bufferSize;



        return obj;

    }
}

public class ObjectBuffer : MonoBehaviour {
    private static ObjectBuffer objectBuffer;
    public Buffer[] buffer;

    private static Transform thisTransform;
	private static Hashtable hash = new Hashtable();

    void Awake()
    {

        objectBuffer = this;
        
        thisTransform = transform;
        
        // Rebuilds the static table, so a new ObjectBuffer starts with no keys; Hashtable.Add
        // throws if two Buffers share a prefab.
        hash = new Hashtable();
        
        for(int i = 0; i < buffer.Length; ++i)
        {
            buffer[i].Init();
            buffer[i].objParent.transform.parent = thisTransform;
            
            hash.Add(buffer[i].prefab,i);
        }
    }
    
    public static GameObject InstantiateObject(GameObject prefab,Vector3 pos,Quaternion mRotation)
    {
        GameObject newObj = null;
		// Unregistered prefabs are logged and return null.
		if(hash.ContainsKey(prefab))
		{
            newObj = objectBuffer.buffer[(int)hash[prefab]].GetGameObject();
            newObj.transform.position = pos;
			newObj.transform.rotation = mRotation;
            newObj.SetActiveRecursively(true);
		}
		else{
			print(prefab + " is null");
		}
        return newObj;
    }
    
    public static void DestroyBufferObject(GameObject obj)
    {
        // Objects that aren't named CanDestroy are only deactivated.
        if(obj.name == "CanDestroy")
        {
            Destroy(obj);
        }
        else{
            obj.SetActiveRecursively(false);
        }
    }
}
