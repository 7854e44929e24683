/*
 * Plays the level-mode game-over sequence. It reveals earned stars one by one, then shows restart
 * and share, and offers the next hard difficulty once the level has a star. NextLevel records that
 * difficulty and reloads the level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverLevelScreen : MonoBehaviour {

    public Animation m_animator;

    public GameObject m_restartButton;
    public GameObject m_hardButton;
    public GameObject m_shareButton;
    
    public LevelStar m_star1;
    public LevelStar m_star2;
    public LevelStar m_star3;

    public Text m_nextLevelText;

    public bool LevelCompleted { get; set; }

    public void NextLevel()
    {
        SaveData.SavedLevelData levelData = SaveData.GetPreviouslyLoadedLevelData();

        // Picks the difficulty after the hardest one completed: Hard, then VeryHard, then Insane.
        if (levelData.VeryHardCompleted)
        {
            SaveData.SavePreviousLevelData(levelData.Name, levelData.Scene, SaveData.SavedLevelData.Mode.Insane);
        }
        else if (levelData.HardCompleted)
        {
            SaveData.SavePreviousLevelData(levelData.Name, levelData.Scene, SaveData.SavedLevelData.Mode.VeryHard);
        }
        else
        {
            SaveData.SavePreviousLevelData(levelData.Name, levelData.Scene, SaveData.SavedLevelData.Mode.Hard);
        }

        SceneHandler.LoadSceneWithLoadingScreen(levelData.Scene);
    }

    public void ShowGameOverScreen()
    {
        // Stays hidden until ShowRoutine decides whether hard mode is available.
        m_hardButton.SetActive(false);

        SetButtons(false);
        StartCoroutine(ShowRoutine());
    }

    IEnumerator ShowRoutine()
    {
        float delayBetweenStars = 0.5f;

        int score = GameManager.Instance.Score;

        // The checks are nested, so a star only appears if the previous one did; for example,
        // limits of 10, 20 and 30 with a score of 25 show two stars over one second.
        if (score >= m_star1.ScoreLimit)
        {
            yield return new WaitForSeconds(delayBetweenStars);
            m_star1.StarAppear();

            if (score >= m_star2.ScoreLimit)
            {
                yield return new WaitForSeconds(delayBetweenStars);
                m_star2.StarAppear();

                if (score >= m_star3.ScoreLimit)
                {
                    yield return new WaitForSeconds(delayBetweenStars);
                    m_star3.StarAppear();
                }
            }
        }

        yield return new WaitForSeconds(delayBetweenStars);

        // Hard mode needs at least one stored star, the same rule LevelButton uses.
        if (SaveData.GetPreviouslyLoadedLevelData().StarsCount >= 1)
        {
            m_hardButton.SetActive(true);

            SaveData.SavedLevelData levelData = SaveData.GetPreviouslyLoadedLevelData();
            // If neither flag is set, the label keeps its existing text.
            if (levelData.VeryHardCompleted)
            {
                m_nextLevelText.text = "INSANE";
            }
            else if (levelData.HardCompleted)
            {
                m_nextLevelText.text = "VERY HARD";
            }
        }
        
        SetButtons(true);
        
        m_animator.Play();
        IngameUIManager.Instance.SetBackButtonRestartAction();
    }

    /// <summary>
    /// Restart and share stay hidden while the stars animate.
    /// </summary>
    private void SetButtons(bool enabled)
    {
        m_restartButton.SetActive(enabled);
        m_shareButton.SetActive(enabled);
    }
}
