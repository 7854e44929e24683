/*
 * Runs the endless-mode game-over sequence. It hides the buttons, fills an XP star by this run's
 * score while saving the new XP, and then either levels up and hands over to the level-up screen
 * or shows the buttons. ReturnFromLevelUp finishes the sequence after the level-up screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameOverEndlessScreen : MonoBehaviour {

    public GameObject[] m_buttons;
    public GameObject m_nextLevelButton;

    public Animation m_animator;

    public Image m_levelUpStar;
    public GameObject m_starParent;
    
    public LevelUpScreen m_lvlUpScreen;
    public Animation m_starAnimator;
    public AnimationClip m_starAnimDisappear;
    
    public void ShowGameOverScreen()
    {
        for (int i = 0; i < m_buttons.Length; i++)
        {
            m_buttons[i].SetActive(false);
        }

        // StartCoroutine runs ShowRoutine up to its first yield before the next lines execute, so
        // XP is already saved by the time the fill below is set.
        StartCoroutine(ShowRoutine());

        // Skipped at the last XP level, where there is no next threshold to fill toward.
        if (SaveData.GetXPLevel() < SaveData.XPLevels.Length - 1)
        {
            m_levelUpStar.fillAmount = ((float)GameManager.Instance.XP / 
                                        SaveData.XPLevels[GameManager.Instance.XPLevel]);
        }
    }

    IEnumerator ShowRoutine()
    {
        m_starParent.SetActive(false);

        if (SaveData.GetXPLevel() < SaveData.XPLevels.Length - 1)
        {
            m_starParent.SetActive(true);

            float fillTime = 1f;
            float timer = 0f;

            float levelMaxXP = SaveData.XPLevels[SaveData.GetXPLevel()];
            float previousAmount = ((float)GameManager.Instance.XP / levelMaxXP);
            // Example: with a threshold of 100, 40 XP both in GameManager and saved, and a score
            // of 30, the star fills from 0.4 to 0.7 and 70 is saved.
            float newAmount = ((float)(GameManager.Instance.Score + SaveData.GetXP()) / levelMaxXP);

            SaveData.SaveXP(GameManager.Instance.Score + SaveData.GetXP());


            while (timer < 1f)
            {
                m_levelUpStar.fillAmount = Mathf.Lerp(previousAmount, newAmount, timer);
                // Dividing by fillTime makes the fill last about fillTime seconds.
                timer += Time.deltaTime / fillTime;

                yield return null;
            }

            // Reaching the threshold levels the player up, and yield break skips the buttons,
            // which ReturnFromLevelUp shows later.
            if (SaveData.GetXP() >= levelMaxXP)
            {
                yield return new WaitForSeconds(0.3f);
                m_starAnimator.Play(m_starAnimDisappear.name);
                yield return new WaitForSeconds(0.2f);
                LevelUp();
                ShowLevelUp();
                yield break;
            }
        }

        IngameUIManager.Instance.SetBackButtonRestartAction();

        for (int i = 0; i < m_buttons.Length; i++)
        {
            m_buttons[i].SetActive(true);
        }

        // This is the same best score of 25 that unlocks stars mode on LevelButton.
        if (SaveData.GetPreviouslyLoadedLevelData().InfiniteScore >= 25)
        {
            m_nextLevelButton.SetActive(true);
        }

        m_animator.Play();
    }

    public void LoadStarsLevel()
    {
        SaveData.SavedLevelData levelData = SaveData.GetPreviouslyLoadedLevelData();
        // Strips the 10-character prefix and the 7-character Endless suffix added by
        // LevelButton.LoadInfinite; for example, scene Level3Endless becomes Level3.
        SaveData.SavePreviousLevelData(levelData.Name.Substring(10),
                                        levelData.Scene.Substring(0, levelData.Scene.Length - 7),
                                        SaveData.SavedLevelData.Mode.Stars);

        SceneHandler.LoadSceneWithLoadingScreen(levelData.Scene.Substring(0, levelData.Scene.Length - 7));
    }

    void LevelUp()
    {
        int newLevel = SaveData.GetXPLevel();
        // Any XP above the threshold is discarded, and the next level starts at zero.
        SaveData.SaveXP(0);
        SaveData.SaveXPLevel(newLevel + 1);
    }

    public void ReturnFromLevelUp()
    {
        IngameUIManager.Instance.SetBackButtonRestartAction();

        for (int i = 0; i < m_buttons.Length; i++)
        {
            m_buttons[i].SetActive(true);
        }

        m_animator.Play();
    }

    void ShowLevelUp()
    {
        m_starParent.SetActive(false);
        m_lvlUpScreen.gameObject.SetActive(true);
    }
}
