/*
 * Skull badge button that shows one, two or three skulls for the saved Hard, Very Hard or Insane
 * mode. A press plays a laugh animation and sound, with a cooldown between laughs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HardButton : MonoBehaviour {

    Animation m_animator;
    public AudioClip m_clip;
    public float m_minDelay;
    public GameObject[] m_skulls;

    bool m_canLaugh = true;

	void Start () {
        m_animator = GetComponent<Animation>();
       
        string levelMode = SaveData.GetPreviouslyLoadedLevelData().LevelMode;

        if(levelMode == SaveData.SavedLevelData.Mode.Hard.ToString())
        {
            ShowSkullCount(1);
        }
        else if (levelMode == SaveData.SavedLevelData.Mode.VeryHard.ToString())
        {
            ShowSkullCount(2);
        }
        else if (levelMode == SaveData.SavedLevelData.Mode.Insane.ToString())
        {
            ShowSkullCount(3);
        }
    }

    public void Animate()
    {
        if (!m_canLaugh) return;

        StartCoroutine(Laughter());
    }

    /// <summary>
    /// count must not exceed the length of m_skulls; skulls are only switched on here, never
    /// hidden.
    /// </summary>
    public void ShowSkullCount(int count)
    {
        for(int i=0; i<count; i++)
        {
            m_skulls[i].SetActive(true);
        }
    }

    IEnumerator Laughter()
    {
        m_animator.Play();
        AudioManager.Instance.PlaySFX(m_clip);
        // The flag stays cleared for m_minDelay seconds, so presses in that window are ignored.
        m_canLaugh = false;
        yield return new WaitForSeconds(m_minDelay);
        m_canLaugh = true;
    }
}
