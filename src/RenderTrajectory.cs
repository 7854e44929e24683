/*
 * Editor preview that draws a collectible's flight path with a LineRenderer. In edit mode, Update
 * takes the first component found among LevelCollectible, AutoCollectible and Collectible. It
 * steps that component's m_force velocity under gravity for m_numSteps points. Start destroys both
 * the LineRenderer and this component when playing or when not in the Windows editor, so the
 * preview does not survive into play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderTrajectory : MonoBehaviour
{
    public int m_numSteps = 20;
    
    private LineRenderer m_lineRenderer;

    private void Start()
    {
        m_lineRenderer = GetComponent<LineRenderer>();
        
        // ExecuteInEditMode makes Start run in the editor too; this check keeps the preview only
        // while editing on Windows.
        if (Application.isPlaying || Application.platform != RuntimePlatform.WindowsEditor)
        {
            Destroy(m_lineRenderer);
            Destroy(this);
        }
    }

    private void Update()
    {
        if (Application.isPlaying)
            return;

        m_lineRenderer = GetComponent<LineRenderer>();

        // The order of the checks decides which force is used when several collectible types sit
        // on the same object.
        var levelCollectible = GetComponent<LevelCollectible>();
        var autoCollectible = GetComponent<AutoCollectible>();
        var collectible = GetComponent<Collectible>();
        
        if (levelCollectible)
        {
            int stepCount = m_numSteps;
            // The time step is the inverse of launch speed, so faster launches take shorter steps.
            // For example, a force of (3,4,0) has magnitude 5, giving t = 0.2.
            float t = 1 / levelCollectible.m_force.magnitude * 1.0f; // length of time segment
            
            m_lineRenderer.numPositions = stepCount;
            
            Vector3 pos = transform.position;
            Vector3 vel = levelCollectible.m_force;
            
            for (int i = 0; i < stepCount; ++i)
            {        
                m_lineRenderer.SetPosition(i, pos);
                
                // Each explicit step moves position by velocity plus a gravity term, then adds
                // gravity plus one unit up per second to velocity. With gravity (0,-9.81,0), vy
                // drops by 8.81 * t per step.
                pos += vel * t + Physics.gravity * t * t;
                vel += (Physics.gravity + Vector3.up) * t;
            }
        }
        else if (autoCollectible)
        {
            int stepCount = m_numSteps;
            float t = 1 / autoCollectible.m_force.magnitude * 1.0f; // length of time segment
            
            m_lineRenderer.numPositions = stepCount;
            
            Vector3 pos = transform.position;
            Vector3 vel = autoCollectible.m_force;
            
            for (int i = 0; i < stepCount; ++i)
            {        
                m_lineRenderer.SetPosition(i, pos);
                
                pos += vel * t + Physics.gravity * t * t;
                vel += (Physics.gravity + Vector3.up) * t;
            }
        }
        else if (collectible)
        {
            int stepCount = m_numSteps;
            float t = 1 / collectible.m_force.magnitude * 1.0f; // length of time segment
            
            m_lineRenderer.numPositions = stepCount;
            
            Vector3 pos = transform.position;
            Vector3 vel = collectible.m_force;
            
            for (int i = 0; i < stepCount; ++i)
            {        
                m_lineRenderer.SetPosition(i, pos);
                
                pos += vel * t + Physics.gravity * t * t;
                vel += (Physics.gravity + Vector3.up) * t;
            }
        }
    }
}
