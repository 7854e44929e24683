/*
 * Holds a serializable min and max limit paired with a Transform.
 */
using UnityEngine;

[System.Serializable]
public class AngleLimitNode
{
	public Transform Transform;
	public float min;
	public float max;
}
