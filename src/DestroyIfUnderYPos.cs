/*
 * Destroys its game object once it falls below y -16.
 */
using UnityEngine;

public class DestroyIfUnderYPos : MonoBehaviour
{
	void Update ()
	{
		if (transform.position.y < -16)
			Destroy (gameObject);
	}
}
