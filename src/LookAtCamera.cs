/*
 * Turns this object to face the main camera every frame.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{

    private void Update()
    {
        transform.LookAt (Camera.main.transform);
    }
}
