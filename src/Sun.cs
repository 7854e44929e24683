/*
 * Keeps this object at a fixed x offset from the main camera each frame, leaving y and z
 * unchanged.
 */
using UnityEngine;

public class Sun : MonoBehaviour
{
    public float m_offset;

    private void Update()
    {
        var pos = transform.position;
        pos.x = Camera.main.transform.position.x + m_offset;
        transform.position = pos;
    }
}
