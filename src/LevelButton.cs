/*
 * Drives one entry in the level list. It shows the level's unlock requirement, decides from saved
 * resources whether the level is open, fills in the best endless score, stars and hard-mode
 * skulls, and starts the chosen mode. Modes unlock in a chain: endless is always playable, a best
 * endless score of 25 opens stars, and one star opens hard, which then advances through Hard,
 * VeryHard and Insane. Everything is refreshed from SaveData each time the button is enabled.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class LevelUnlockRequirement
{
    /// <summary>
    /// Enums serialize as their integer value, so these numbers are what Inspector data stores.
    /// </summary>
    public enum LockType
    {
        Points = 0,
        Stars = 1,
        Skulls = 2
    }

    public LockType Type;
    public int RequiredCount;
}

public class LevelButton : MonoBehaviour {

    public Text m_topic;
    public string m_levelName;
    public string m_scene;
    public bool m_unlockedFromStart;

    [SerializeField]
    public LevelUnlockRequirement m_unlockRequirement;

    public GameObject m_iconTrophy;
    public GameObject m_iconStar;
    public GameObject m_iconSkull;
    public Text m_requirementCountText;

    public GameObject m_contentUnlocked;
    public GameObject m_contentLocked;

    public Animation m_trophyHighlight;

    public Text m_infiniteScoreText;

    public UILevelStar[] m_stars;
    public UILevelStar[] m_skulls;

    public Animation m_starHighlight;
    public GameObject m_starsLock;
    public Animation m_starsDescription;
    /// <summary>
    /// The lock flags start true and are only ever cleared, so once a mode is unlocked it stays
    /// open for the lifetime of the object.
    /// </summary>
    bool m_starsLocked = true;

    public Text m_hardText;
    public GameObject m_hardLock;
    public Animation m_hardDescription;
    bool m_hardLocked = true;

    public AudioClip m_deniedClip;

    void OnEnable()
    {
        m_topic.text = m_levelName;
        UpdateUnlockRequirement();
        CheckLevelLocked();
        UpdateStats();
    }

    void CheckLevelLocked()
    {
        // Shows the locked view first and switches only if a condition passes.
        m_contentLocked.SetActive(true);
        m_contentUnlocked.SetActive(false);

        bool locked = true;

        SaveData.ResourceData resources = SaveData.GetResourceData();

        // Only the check matching the requirement type can pass; for example, type Stars with
        // RequiredCount 5 and 6 stars unlocks the level.
        if(m_unlockRequirement.Type == LevelUnlockRequirement.LockType.Points && resources.TrophyCount >= m_unlockRequirement.RequiredCount)
        {
            locked = false;
        }

        if (m_unlockRequirement.Type == LevelUnlockRequirement.LockType.Stars && resources.StarCount >= m_unlockRequirement.RequiredCount)
        {
            locked = false;
        }

        if (m_unlockRequirement.Type == LevelUnlockRequirement.LockType.Skulls && resources.SkullCount >= m_unlockRequirement.RequiredCount)
        {
            locked = false;
        }

        if(SaveData.IsLevelUnlockedViaVideo(m_scene))
        {
            locked = false;
        }

        // A level unlocked from the start, by video, or by the no-ads purchase is always open.
        if (m_unlockedFromStart || SaveData.GetNoAds() || !locked)
        {
            m_contentLocked.SetActive(false);
            m_contentUnlocked.SetActive(true);
        }
    }

    void UpdateStats()
    {
        SaveData.SavedLevelData levelData = SaveData.GetLevelData(m_scene);

        // Infinite
        m_infiniteScoreText.text = levelData.InfiniteScore.ToString();

        if (levelData.InfiniteScore >= 25)
        {
            m_starsLocked = false;
            m_starsLock.SetActive(false);

            // StarsCount must not exceed m_stars.Length.
            for (int i = 0; i < levelData.StarsCount; i++)
            {
                m_stars[i].ShowStar();
            }
        }

        for (int i = 0; i < m_skulls.Length; i++)
        {
            m_skulls[i].Hide();
        }

        // After every skull is hidden, the first slot is activated; each completed difficulty
        // calls ShowStar on its skull and activates the next slot.
        m_skulls[0].gameObject.SetActive(true);
        // Unlock hard when atleast 1 star was achieved
        if (levelData.StarsCount >= 1)
        {
            m_hardLocked = false;
            m_hardLock.SetActive(false);

            if (levelData.HardCompleted)
            {
                m_hardText.text = "V. HARD";
                m_skulls[0].ShowStar();
                m_skulls[1].gameObject.SetActive(true);
            }

            // Checked after Hard so that the label ends on the highest unlocked difficulty.
            if (levelData.VeryHardCompleted)
            {
                m_hardText.text = "INSANE";
                m_skulls[1].ShowStar();
                m_skulls[2].gameObject.SetActive(true);
            }

            if (levelData.InsaneCompleted)
            {
                m_skulls[2].ShowStar();
            }
        }
    }

    private void UpdateUnlockRequirement()
    {
        m_requirementCountText.text = m_unlockRequirement.RequiredCount.ToString();

        // Exactly one icon stays visible, matching the requirement type.
        m_iconTrophy.SetActive(false);
        m_iconStar.SetActive(false);
        m_iconSkull.SetActive(false);

        if(m_unlockRequirement.Type == LevelUnlockRequirement.LockType.Points)
        {
            m_iconTrophy.SetActive(true);
        } else if (m_unlockRequirement.Type == LevelUnlockRequirement.LockType.Stars)
        {
            m_iconStar.SetActive(true);
        } else if (m_unlockRequirement.Type == LevelUnlockRequirement.LockType.Skulls)
        {
            m_iconSkull.SetActive(true);
        }
    }

    public void Unlock()
    {
        // Expects a LevelSelection among the parents.
        LevelSelection selection = this.GetComponentInParent<LevelSelection>();
        selection.OpenUnlockDialog(m_scene);
    }

    public void LoadInfinite()
    {
        // The INFINITE prefix and the Endless suffix are stripped again by
        // GameOverEndlessScreen.LoadStarsLevel; for example, scene Level3 loads Level3Endless.
        SaveData.SavePreviousLevelData("INFINITE: " + m_levelName, m_scene + "Endless", SaveData.SavedLevelData.Mode.Infinite);
        SceneHandler.LoadSceneWithLoadingScreen(m_scene + "Endless");
    }

    public void LoadStars()
    {
        // When locked, plays the denied sound, the trophy highlight and the stars description
        // instead of loading.
        if (m_starsLocked)
        {
            AudioManager.Instance.PlaySFX(m_deniedClip);
            m_trophyHighlight.Play();
            m_starsDescription.gameObject.SetActive(true);
            m_starsDescription.Play();
            return;
        }

        SaveData.SavePreviousLevelData(m_levelName, m_scene, SaveData.SavedLevelData.Mode.Stars);

        SceneHandler.LoadSceneWithLoadingScreen(m_scene);
    }

    public void LoadHard()
    {
        // Gives the same denial feedback, but plays the star highlight instead.
        if(m_hardLocked)
        {
            AudioManager.Instance.PlaySFX(m_deniedClip);
            m_starHighlight.Play();
            m_hardDescription.gameObject.SetActive(true);
            m_hardDescription.Play();
            return;
        }

        SaveData.SavedLevelData levelData = SaveData.GetLevelData(m_scene);

        // Starts at the difficulty after the hardest one completed, as in
        // GameOverLevelScreen.NextLevel.
        if (levelData.VeryHardCompleted)
        {
            SaveData.SavePreviousLevelData(m_levelName, m_scene, SaveData.SavedLevelData.Mode.Insane);
        }
        else if (levelData.HardCompleted)
        {
            SaveData.SavePreviousLevelData(m_levelName, m_scene, SaveData.SavedLevelData.Mode.VeryHard);
        }
        else
        {
            SaveData.SavePreviousLevelData(m_levelName, m_scene, SaveData.SavedLevelData.Mode.Hard);
        }

        SceneHandler.LoadSceneWithLoadingScreen(m_scene);
    }
}
