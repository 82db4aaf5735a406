/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class GunRotate : MonoBehaviour 
{
	void Start () 
	{
	}
	void Update () 
	{
	}
}
