/*
 * Stores a half-width that LevelGenerator spaces pieces by, drawn in the editor as a yellow line
 * spanning x ± radius.
 */
using UnityEngine;

public class LevelObject : MonoBehaviour
{
    public float m_radius = 0;
    
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;

        var start = transform.position;
        start.x -= m_radius;
        var end = transform.position;
        end.x += m_radius;
        
        Gizmos.DrawLine(start, end);
    }
}
