/*
 * Runs the game state, score and speed. It raises Time.timeScale gradually each frame while the
 * game is on, and in a step whenever a non-perfect collectible is taken. StartGame picks the
 * starting speed from the saved level mode and starts the generator, character and UI. GameOver
 * resets the speed, records stars, achievements and the best infinite score, then hands off to the
 * UI. Pause stores the current scale so that Unpause can restore it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class GameManager : SingletonBehaviour<GameManager> {

    /// <summary>
    /// Time scale captured by PauseRoutine and put back by Unpause.
    /// </summary>
    private float m_currentTimeScale;
    private LevelCollectible[] m_lvlCollectibles;

    public float m_startTimeScale = 1;
    public float m_timeScaleAddition = 0.003f;

    public static System.Action<int> OnScoreChange;

    public GameState State { get; private set; }
    public int Score { get; private set; }
    public int XP { get; private set; }
    public int XPLevel { get; private set; }

    void Start () {
        // Resets any scale left over from an earlier scene before play begins.
        Time.timeScale = 1;
        SetState(GameState.WaitingStart);
        XP = SaveData.GetXP();
        XPLevel = SaveData.GetXPLevel();
        m_lvlCollectibles = FindObjectsOfType<LevelCollectible>();
	}
	
	void OnEnable()
    {
        Collectible.OnCollected += OnCollected;
    }

    void OnDisable()
    {
        Collectible.OnCollected -= OnCollected;
    }

    /// <summary>
    /// Only imperfect collections speed up the game: each adds 0.03, so from 1.0 three of them
    /// reach 1.09.
    /// </summary>
    void OnCollected(bool perfect)
    {
        if (!perfect)
        {
            Time.timeScale += 0.03f;
        }
    }

    public void SetState(GameState state)
    {
        State = state;
    }

    void Update()
    {
        if (State != GameState.GameOn) return;

        // Time.deltaTime is itself scaled, so with the default 0.003 the scale rises by about
        // 0.003 per second at scale 1, and somewhat faster as the scale grows.
        Time.timeScale += Time.deltaTime * m_timeScaleAddition;
    }

    public void AddScore(int score)
    {
        Score += score;

        if (OnScoreChange != null)
            OnScoreChange(score);
        
        // An amount of exactly 2 counts as a perfect jump and gets the perfect shout; AddScore(1)
        // or any other amount gets a regular shout.
        if (score == 2)
        {
            AudioManager.Instance.PlayPerfectShout();
        }
        else
        {
            AudioManager.Instance.PlayShout();
        }

        SaveData.SaveJumpCount();
    }

    public void StartGame()
    {
        // The base scale applies to normal mode; the hard modes override it with per-level values,
        // matched by comparing enum names as strings.
        Time.timeScale = m_startTimeScale;

        string levelMode = SaveData.GetPreviouslyLoadedLevelData().LevelMode;
        if (levelMode == SaveData.SavedLevelData.Mode.Hard.ToString())
        {
            Time.timeScale = LevelData.Instance.TimeScaleHard;
        }
        else if (levelMode == SaveData.SavedLevelData.Mode.VeryHard.ToString())
        {
            Time.timeScale = LevelData.Instance.TimeScaleVeryHard;
        }
        else if (levelMode == SaveData.SavedLevelData.Mode.Insane.ToString())
        {
            Time.timeScale = LevelData.Instance.TimeScaleInsane;
        }

        // The Unity object check skips this step in scenes without a level generator.
        if (LevelGenerator.Instance)
            LevelGenerator.Instance.StartGame();
        
        SetState(GameState.GameOn);
        Character.Instance.StartRunning();
        IngameUIManager.Instance.StartGame();
        AudioManager.Instance.PlaySFX(AudioManager.Instance.Clips.gong);
    }

    public void GameOver(bool die = true)
    {
        SetState(GameState.GameOver);
        // Game over runs at normal speed, however fast play had become.
        Time.timeScale = 1;

        if (die)
        {
            Character.Instance.Die();
        }
        else
        {
            Character.Instance.FinishLevel();      
        }

        if(SaveData.IsStarsEnabled())
        {
            LevelData.Instance.SaveNormalModeStars();
        }

        if(SaveData.IsInfiniteEnabled())
        {
            // Each threshold is checked on its own, so a score of 250 reports both the 100 and the
            // 200 achievement.
            if (Score >= 100) 
            {
                GameCenterManager.ReportProgress(AchievementId.Highscore100, 100.0);
            }
            if (Score >= 200) 
            {
                GameCenterManager.ReportProgress(AchievementId.Highscore200, 100.0);
            }
            if (Score >= 300) 
            {
                GameCenterManager.ReportProgress(AchievementId.Highscore300, 100.0);
            }

            // Only a score that beats the saved best for this level is stored.
            if(Score > SaveData.GetPreviouslyLoadedLevelData().InfiniteScore)
            {
                SaveData.SaveInfiniteLevelData(Score, LevelData.Instance.LeaderboardID);
            }
        }

        SaveData.SavePlayCount();

        IngameUIManager.Instance.GameOver();
        // The screenshot is taken only when that component exists in the scene.
        if(CaptureScreenshot.Instance)
            CaptureScreenshot.Instance.TakeScreenshot();      
    }

    public void Restart()
    {
        Time.timeScale = 1;        
    }

    public void Pause()
    {
        if (State == GameState.Paused) return;

        SetState(GameState.Paused);
        StartCoroutine(PauseRoutine());
    }

    IEnumerator PauseRoutine()
    {
        // During the tutorial the state is already Paused but the scale is left unchanged;
        // otherwise the scale is recorded, and after one frame it drops to 0.001.
        if (IngameUIManager.Instance.InTutorial) yield break;

        m_currentTimeScale = Time.timeScale;
        yield return null;
        Time.timeScale = 0.001f;
    }

    public void Unpause()
    {
        // During the tutorial unpausing does nothing, and the state is left as it was.
        if (IngameUIManager.Instance.InTutorial) return;

        SetState(GameState.GameOn);
        Time.timeScale = m_currentTimeScale;
    }

    /// <summary>
    /// Asks every collectible in the scene, plus the level collectibles cached at Start, to try
    /// collecting; each one decides for itself.
    /// </summary>
    public void CheckCollectibles()
    {
        Collectible[] collectibles = FindObjectsOfType<Collectible>();
        for(int i=0; i<collectibles.Length; i++)
        {
            collectibles[i].TryCollect();
        }

        for (int i = 0; i < m_lvlCollectibles.Length; i++)
        {
            m_lvlCollectibles[i].TryCollect();
        }
    }

    /// <summary>
    /// Unity calls this when the app loses focus to the background; only a running game is paused
    /// and shows the pause page.
    /// </summary>
    public void OnApplicationPause(bool paused)
    {
        if(paused)
        {
            if (State == GameState.GameOn)
            {
                Pause();
                IngameUIManager.Instance.m_pausePage.Open();
            }
        }
    }
}
