/*
 * Plays its clip once, the first time a Player-tagged collider enters the trigger; m_played blocks
 * later entries.
 */
using UnityEngine;

public class PlayAudioOnCollision : MonoBehaviour
{
    public AudioClip m_audioClip;

    public float m_volume = 1;
    public float m_pitch = 1;
    
    private bool m_played = false;
    
    public void OnTriggerEnter(Collider col)
    {
        if (m_played)
            return;
        
        if (col.tag == "Player")
        {
            m_played = true;
            AudioManager.Instance.PlaySFXSecond(m_audioClip, m_volume, m_pitch);
        }

    }
}
