/*
 * Obstacle that shatters once when a living player touches it: it spawns the destruction prefab at
 * the position node, plays a sound, hides its visuals, shakes the camera and counts the break.
 */
using UnityEngine;

public class BreakableObstacle : Obstacle {

    public GameObject m_destructionPrefab;

    public Transform m_posNode;

    public GameObject[] m_visualsToHide;

    private bool m_alive = true;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player" || !Character.Instance.IsAlive || !m_alive) return;

        // Cleared before any effect so that later trigger calls cannot break it a second time.
        m_alive = false;

        Instantiate(m_destructionPrefab, m_posNode.position, Quaternion.identity);
        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.woodExplosion);
        for(int i=0; i<m_visualsToHide.Length; i++)
        {
            m_visualsToHide[i].SetActive(false);
        }
        
        CameraFollow.Instance.Shake(0.35f, 0.95f, 2f);

        SaveData.SaveBuildingsBrokenCount();
    }
}
