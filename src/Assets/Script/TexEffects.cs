/*
 * Removes its own object when the private DestroyThis method is invoked by a Unity message.
 */
using UnityEngine;

public class TexEffects : MonoBehaviour {
	
	private void DestroyThis()
	{
		Destroy(gameObject);
	}
}
