/*
 * Drives the tutorial run. Start turns tapping off and flags the UI as in-tutorial.
 * TutorialCollectible triggers call WaitForInput, which shows a prompt and freezes time, and
 * OnTap, raised by UserControl, restores time and hides the prompt. Once the character passes x =
 * 55, time slows towards a stop and the end screen appears. The following tap saves tutorial
 * completion and loads Level001Endless.
 */
using System.Collections;
using UnityEngine;

public class TutorialLogic : MonoBehaviour
{
    public FadeIn m_fadeIn;

    private UserControl m_userControl;
    private TutorialScreen m_tutScreen;

    private float m_xEndPos = 55;
    
    private bool m_ended = false;

    private void Start()
    {
        m_userControl = FindObjectOfType<UserControl>();
        // Taps stay off until a None-type marker turns them on in WaitForInput.
        m_userControl.SetCanTap(false);
        
        m_tutScreen = FindObjectOfType<TutorialScreen>();

        IngameUIManager.Instance.InTutorial = true;
    }
    
    private void OnEnable()
    {
        UserControl.OnTap += OnTap;
    }

    private void OnDisable()
    {
        UserControl.OnTap -= OnTap;
    }

    public void WaitForInput(TutorialCollectible.Type type)
    {
        if (type == TutorialCollectible.Type.TapAnywhere)
        {
            m_tutScreen.ShowTapAnywhere();
        }
        else if (type == TutorialCollectible.Type.HitCenter)
        {
            m_tutScreen.ShowCenterTut();
        }
        else if (type == TutorialCollectible.Type.None)
        {
            m_userControl.SetCanTap(true);
        }

        // Freezing time halts physics and scaled timers until OnTap sets timeScale back to 1.
        Time.timeScale = 0;
    }

    private void Update()
    {
        // m_ended limits StopTutorial to a single call once the threshold is crossed.
        if (Character.Instance.transform.position.x > m_xEndPos && !m_ended)
        {
            m_ended = true;
            StopTutorial();
        }
    }

    public void StopTutorial()
    {
        m_fadeIn.gameObject.SetActive(true);
        StartCoroutine(SlowDown());
    }

    IEnumerator SlowDown()
    {
        var timer = 0.0f;
        var ended = false;
        // Time.deltaTime scales with timeScale, so each step is smaller as the game slows and timer
        // only nears 1; the loop runs until the final tap stops it.
        while (timer < 1.0f)
        {
            // Time scale falls linearly with timer: at timer 0.7 it is 0.3, the point where the
            // gong and end screen fire.
            Time.timeScale = Mathf.Lerp( 1.0f, 0.0f, timer );
            timer += Time.deltaTime;

            if (timer > 0.7f && !ended)
            {
                ended = true;
                AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.gong);
                m_tutScreen.ShowTutorialOver();
            }
            
            yield return null;
        }
    }
    
    public void OnTap()
    {
        Time.timeScale = 1;
        
        // After the ending, the slow-down coroutine is stopped first, so it no longer rewrites
        // timeScale once it was set back to 1.
        if (m_ended)
        {
            StopAllCoroutines();
            SaveData.SetPlayedTutorial();
            // SetPlayedTutorial has already written these same values.
            SaveData.SavePreviousLevelData("INFINITE: The Escape", "Level001Endless", SaveData.SavedLevelData.Mode.Infinite);
            SceneHandler.LoadScene("Level001Endless");
            return;
        }
        m_tutScreen.HideTutorial();
        
        m_userControl.SetCanTap(false);
    }
}
