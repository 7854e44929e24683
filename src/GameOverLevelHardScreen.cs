/*
 * Game-over screen for the hard-mode ladder. Showing it hides the buttons, then plays the skull
 * break sequence for a completed level or starts an endless laugh loop, and after a short wait
 * brings the buttons back. If the saved current mode is Hard or Very Hard and that mode is marked
 * completed, restart is swapped for a next-level button naming the following mode. NextLevel saves
 * the next mode for the same level and reloads its scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections;


public class GameOverLevelHardScreen : MonoBehaviour
{

    public Animation m_animator;

    public GameObject m_restartButton;
    public Text m_restartButtonText;
    public GameObject m_shareButton;

    public GameObject m_nextLevelButton;
    public Text m_nextLevelText;

    public Animation m_skullAnim;
    public AnimationClip m_skullLaughClip;
    public AnimationClip m_skullBreakClip;
    public Image m_skull;
    public Sprite m_skullBroken;
    public AudioClip m_skullBreakAudioClip;
    public AudioClip m_skullLaughAudioClip;
    public Color m_completedColor;

    public ParticleSystem m_breakParticle;

    public bool LevelCompleted { get; set; }

    public void NextLevel()
    {
        SaveData.SavedLevelData data = SaveData.GetPreviouslyLoadedLevelData();

        // Progression goes Hard to VeryHard to Insane; any other mode, Insane and normal included,
        // maps to Hard.
        if (data.LevelMode == SaveData.SavedLevelData.Mode.VeryHard.ToString())
        {
            SaveData.SavePreviousLevelData(data.Name, data.Scene, SaveData.SavedLevelData.Mode.Insane);
        }
        else if (data.LevelMode == SaveData.SavedLevelData.Mode.Hard.ToString())
        {
            SaveData.SavePreviousLevelData(data.Name, data.Scene, SaveData.SavedLevelData.Mode.VeryHard);
        }
        else
        {
            SaveData.SavePreviousLevelData(data.Name, data.Scene, SaveData.SavedLevelData.Mode.Hard);
        }

        SceneHandler.LoadScene(data.Scene);
    }

    public void ShowGameOverScreen()
    {
        SetButtons(false);
        StartCoroutine(ShowRoutine());
    }

    IEnumerator ShowRoutine()
    {
        if (LevelCompleted)
        {
            // Break timeline: the break sound plays at 0.5 s, the particles fire and the skull
            // sprite and color change at 2 s, and the buttons return one second later, at 3 s.
            m_skullAnim.Play(m_skullBreakClip.name);
            yield return new WaitForSeconds(0.5f);

            AudioManager.Instance.PlaySFX(m_skullBreakAudioClip);

            yield return new WaitForSeconds(1.5f);
            m_breakParticle.Play();
            m_skull.sprite = m_skullBroken;
            m_skull.color = m_completedColor;
        }
        else
        {
            // Run as a separate coroutine so the laughing continues after this routine ends, until
            // the object is disabled or its coroutines are stopped.
            StartCoroutine(LaughRoutine());
        }

        yield return new WaitForSeconds(1f);

        // This also reactivates restart, which the checks below may hide again.
        SetButtons(true);
        SaveData.SavedLevelData data = SaveData.GetPreviouslyLoadedLevelData();
        string currentMode = data.LevelMode;

        if(currentMode == SaveData.SavedLevelData.Mode.Hard.ToString() && data.HardCompleted)
        {
            m_restartButton.SetActive(false);
            m_nextLevelButton.SetActive(true);
            m_nextLevelText.text = "VERY HARD";
        }
        else if (currentMode == SaveData.SavedLevelData.Mode.VeryHard.ToString() && data.VeryHardCompleted)
        {
            m_restartButton.SetActive(false);
            m_nextLevelButton.SetActive(true);
            m_nextLevelText.text = "INSANE";
        }

        m_animator.Play();

        // The back button switches to restart only once the screen has finished appearing.
        IngameUIManager.Instance.SetBackButtonRestartAction();
    }

    IEnumerator LaughRoutine()
    {
        while(true)
        {
            // The first laugh comes 2.25 s after the start, then one every 2.25 s.
            yield return new WaitForSeconds(2.25f);
            m_skullAnim.Play(m_skullLaughClip.name);

            AudioManager.Instance.PlaySFX(m_skullLaughAudioClip);
        }
    }

    void SetButtons(bool enabled)
    {
        m_restartButton.SetActive(enabled);
        m_shareButton.SetActive(enabled);
    }
}
