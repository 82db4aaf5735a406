/*
 * Serializable holder for an array of sprites that can be edited in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Name
{
		public UISprite[] name;
}
