/*
 * Static wrapper over PlayerPrefs and the PlayerPrefsX bool helpers for persistent game state. It
 * covers settings, XP and rank, counters that also report achievement progress to
 * GameCenterManager, and per-level records. Per-level values are keyed by scene name plus a suffix
 * such as Score, StarCount or HardModeCompleted, while the infinite best score sits under the bare
 * scene name. SavePreviousLevelData records the last chosen level and mode. The Save*LevelData
 * methods and the Is*Enabled checks read that record back, so it must be written before they are
 * used.
 */
using UnityEngine;

public static class SaveData
{
    /// <summary>
    /// A plain snapshot of one level's saved values, filled by GetLevelData or
    /// GetPreviouslyLoadedLevelData. LevelMode holds a Mode name as text.
    /// </summary>
    public class SavedLevelData
    {
        public enum Mode { Infinite, Stars, Hard, VeryHard, Insane }

        public bool Locked;
        public string Name;
        public string Scene;
        public string LevelMode;
        public int InfiniteScore;
        public int StarsScore;
        public int StarsCount;
        public bool HardCompleted;
        public bool VeryHardCompleted;
        public bool InsaneCompleted;
    }

    /// <summary>
    /// XP table with 20 entries, the same count as LevelNames, so one level index selects both a
    /// threshold and a rank name.
    /// </summary>
    public static int[] XPLevels =
    {
        30, 50, 100, 150, 200, 300, 400, 500, 600, 700, 800, 800, 800, 800, 800, 800, 800, 800, 800, 800
    };

    /// <summary>
    /// Rank names indexed by the saved level. GetRank indexes this directly, so the stored level
    /// must stay within 0 to 19.
    /// </summary>
    public static string[] LevelNames =
    {
        "Atarashi", "Aruku", "Senshi", "Painappuru", "Subarashi", "Tokubetsu", "Birunomuru", "Bakudan", "Hakike",
        "Nagemasu", "Sairento", "Asashin", "Omutsu", "Pamutsuri", "Ganbarimasu", "Shibo-sha", "Basurobu", "Chakkunorisu",
        "Watashiwa", "Kawaii"
    };

    /// <summary>
    /// The first three are whole keys for the last-loaded level record; the rest are suffixes
    /// appended to a scene name.
    /// </summary>
    private static string m_previouslyLoadedSceneNameID = "PreviouslyLoadedSceneName";
    private static string m_previouslyLoadedSceneID = "PreviouslyLoadedScene";
    private static string m_currentLevelModeID = "CurrentLevelMode";
    private static string m_levelUnlockedID = "Locked";
    private static string m_infiniteID = "Endless";
    private static string m_scoreID = "Score";
    private static string m_starCountID = "StarCount";
    private static string m_hardModeCompletedID = "HardModeCompleted";
    private static string m_veryHardModeCompletedID = "VeryHardModeCompleted";
    private static string m_insaneModeCompletedID = "InsaneModeCompleted";

    public static void SetAudioMuted(bool muted)
    {
        PlayerPrefsX.SetBool("AudioMuted", muted);
    }

    public static bool IsAudioMuted()
    {
        return PlayerPrefsX.GetBool("AudioMuted");
    }

    public static void SaveXP(int xp)
    {
        PlayerPrefs.SetInt("PlayerXP", xp);
    }

    public static int GetXP()
    {
        return PlayerPrefs.GetInt("PlayerXP");
    }

    public static void SaveXPLevel(int level)
    {
        // With the current table, XPLevels.Length - 1 is 19; saving that level reports full
        // achievement progress.
        if (level == XPLevels.Length - 1)
        {
            // should have kawaii level (max level)
            GameCenterManager.ReportProgress(AchievementId.Kawaii, 100f);
        }

        PlayerPrefs.SetInt("PlayerLevel", level);
    }

    public static int GetXPLevel()
    {
        // Defaults to 0, the first rank, when nothing is saved yet.
        return PlayerPrefs.GetInt("PlayerLevel", 0);
    }

    public static string GetRank()
    {
        return LevelNames[GetXPLevel()];
    }

    public static void SetNoAds()
    {
        PlayerPrefsX.SetBool("NoAdsEnabled", true);
    }

    public static bool GetNoAds()
    {
        return PlayerPrefsX.GetBool("NoAdsEnabled", false);
    }

    public static void SavePlayCount()
    {
        // Each counter method adds one to its stored count and reports the new total as
        // achievement progress.
        var value = PlayerPrefs.GetInt("PlayCount", 0) + 1;
        PlayerPrefs.SetInt("PlayCount", value);
        
        GameCenterManager.ReportProgress(AchievementId.Playah, value);
    }

    public static void SaveEnemyKilledCount()
    {
        var value = PlayerPrefs.GetInt("EnemiesKilled", 0) + 1;
        PlayerPrefs.SetInt("EnemiesKilled", value);
        
        GameCenterManager.ReportProgress(AchievementId.Fighter, value);
    }

    public static void SaveJumpCount()
    {
        var value = PlayerPrefs.GetInt("JumpCount", 0) + 1;
        PlayerPrefs.SetInt("JumpCount", value);
        
        // Jump progress is reported in fives by integer division: 62 jumps report 12.
        GameCenterManager.ReportProgress(AchievementId.Jumper, value / 5);
    }

    public static void SaveBuildingsBrokenCount()
    {
        var value = PlayerPrefs.GetInt("BuildingsBroken", 0) + 1;
        PlayerPrefs.SetInt("BuildingsBroken", value);
        
        GameCenterManager.ReportProgress(AchievementId.Breaker, value);
    }
    
    public static void SetPlayedTutorial()
    {
        // Also points the last-played record at Level001Endless in Infinite mode, so Initializer
        // loads that level on later launches.
        SavePreviousLevelData("INFINITE: The Escape", "Level001Endless", SaveData.SavedLevelData.Mode.Infinite);
        PlayerPrefsX.SetBool("TutorialPlayed", true);
    }

    public static bool HasPlayedTutorial()
    {
        return PlayerPrefsX.GetBool("TutorialPlayed", false);
    }

    // ASSIGNERS AND ACCESSORS:
    
    public static void SavePreviousLevelData(string name, string scene, SavedLevelData.Mode mode)
    {
        PlayerPrefs.SetString(m_previouslyLoadedSceneNameID, name);
        PlayerPrefs.SetString(m_previouslyLoadedSceneID, scene);
        // The mode is stored by its enum name, e.g. "Infinite", which the Is*Enabled checks
        // compare against.
        PlayerPrefs.SetString(m_currentLevelModeID, mode.ToString());
    }

    public static void SaveInfiniteLevelData(int score, LeaderboardID.ID id)
    {
        // The scene name from the last SavePreviousLevelData call is the key itself. The stored
        // best is replaced only by a strictly higher score, but every score is reported to the
        // leaderboard.
        var scene = PlayerPrefs.GetString(m_previouslyLoadedSceneID);
        
        if (score > PlayerPrefs.GetInt(scene))
            PlayerPrefs.SetInt(scene, score);
        
        GameCenterManager.ReportHighscore(score, id);
    }

    public static void SaveStarsLevelData(int score, int stars)
    {
        // Unlike the infinite score, star results overwrite the stored values unconditionally
        // under scene+Score and scene+StarCount.
        var scene = PlayerPrefs.GetString(m_previouslyLoadedSceneID);

        PlayerPrefs.SetInt(scene + m_scoreID, score);
        PlayerPrefs.SetInt(scene + m_starCountID, stars);
    }

    public static void SaveHardLevelData(SavedLevelData.Mode mode)
    {
        var scene = PlayerPrefs.GetString(m_previouslyLoadedSceneID);

        // Only the three hard modes set a flag; Infinite or Stars leaves everything unchanged.
        if (mode == SavedLevelData.Mode.Hard)
        {
            PlayerPrefsX.SetBool(scene + m_hardModeCompletedID, true);
            GameCenterManager.ReportProgress(AchievementId.Hard, 100);
        }
        else if (mode == SavedLevelData.Mode.VeryHard)
        {
            PlayerPrefsX.SetBool(scene + m_veryHardModeCompletedID, true);
            GameCenterManager.ReportProgress(AchievementId.VeryHard, 100);
        }
        else if (mode == SavedLevelData.Mode.Insane)
        {
            PlayerPrefsX.SetBool(scene + m_insaneModeCompletedID, true);
            GameCenterManager.ReportProgress(AchievementId.Insane, 100);
        }
    }

    public static void UnlockLevel(string scene)
    {
        PlayerPrefsX.SetBool(scene + m_levelUnlockedID, true);
    }

    public static bool IsLevelUnlockedViaVideo(string scene)
    {
        // Reads the same scene+Locked flag that UnlockLevel sets.
        return PlayerPrefsX.GetBool(scene + m_levelUnlockedID);
    }
    
    public static SavedLevelData GetLevelData(string scene)
    {
        // Only the score and completion fields use the scene argument; Name and Scene come from
        // the last-loaded record. InfiniteScore reads scene+Endless, so Level001 reads the key
        // Level001Endless, the key the endless scene's best is saved under.
        return new SavedLevelData
        {
            Name = PlayerPrefs.GetString(m_previouslyLoadedSceneNameID, string.Empty),
            Scene = PlayerPrefs.GetString(m_previouslyLoadedSceneID, "Level001Endless"),
            InfiniteScore = PlayerPrefs.GetInt(scene + m_infiniteID),
            StarsScore = PlayerPrefs.GetInt(scene + m_scoreID),
            StarsCount = PlayerPrefs.GetInt(scene + m_starCountID),
            HardCompleted = PlayerPrefsX.GetBool(scene + m_hardModeCompletedID),
            VeryHardCompleted = PlayerPrefsX.GetBool(scene + m_veryHardModeCompletedID),
            InsaneCompleted = PlayerPrefsX.GetBool(scene + m_insaneModeCompletedID)
        };
    }

    public static SavedLevelData GetPreviouslyLoadedLevelData()
    {
        var data = new SavedLevelData();
        
        data.Name = PlayerPrefs.GetString(m_previouslyLoadedSceneNameID, string.Empty);

        data.LevelMode = PlayerPrefs.GetString(m_currentLevelModeID);

        // The fallback scene depends on mode: Level001Endless for Infinite, Level001 otherwise.
        // Level001 is also used when no mode is saved, since the empty string matches no enum
        // name.
        if (data.LevelMode == SavedLevelData.Mode.Infinite.ToString())
        {
            data.Scene = PlayerPrefs.GetString(m_previouslyLoadedSceneID, "Level001Endless");
        }
        else
        {
            data.Scene = PlayerPrefs.GetString(m_previouslyLoadedSceneID, "Level001");
        }

        // The infinite best is read from the bare scene name, matching the key
        // SaveInfiniteLevelData writes.
        data.InfiniteScore = PlayerPrefs.GetInt(data.Scene);
        data.StarsScore = PlayerPrefs.GetInt(data.Scene + m_scoreID);
        data.StarsCount = PlayerPrefs.GetInt(data.Scene + m_starCountID);
        data.HardCompleted = PlayerPrefsX.GetBool(data.Scene + m_hardModeCompletedID);
        data.VeryHardCompleted = PlayerPrefsX.GetBool(data.Scene + m_veryHardModeCompletedID);
        data.InsaneCompleted = PlayerPrefsX.GetBool(data.Scene + m_insaneModeCompletedID);
        
        return data;
    }

    public static bool IsInfiniteEnabled()
    {
        // Each Is*Enabled check rebuilds the whole last-loaded record only to compare its mode
        // string.
        var data = GetPreviouslyLoadedLevelData();

        var mode = data.LevelMode;

        if (mode == SavedLevelData.Mode.Infinite.ToString())
            return true;

        return false;
    }

    public static bool IsStarsEnabled()
    {
        var data = GetPreviouslyLoadedLevelData();

        var mode = data.LevelMode;

        if (mode == SavedLevelData.Mode.Stars.ToString())
            return true;

        return false;
    }

    public static bool IsHardEnabled()
    {
        var data = GetPreviouslyLoadedLevelData();

        var mode = data.LevelMode;

        // Hard, VeryHard and Insane all count as hard mode here.
        if (mode == SavedLevelData.Mode.Hard.ToString() ||
            mode == SavedLevelData.Mode.VeryHard.ToString() ||
            mode == SavedLevelData.Mode.Insane.ToString())
            return true;

        return false;
    }

    public class ResourceData
    {
        public int TrophyCount;
        public int StarCount;
        public int SkullCount;
    }

    public static ResourceData GetResourceData()
    {
        var data = new ResourceData();

        // Totals over five fixed levels; trophies add each level's InfiniteScore, read through
        // GetLevelData from the LevelNNNEndless key.
        var levelNames = new[] {"Level001", "Level002", "Level003", "Level004", "Level005"};

        for (int i = 0; i < levelNames.Length; i++)
        {
            data.TrophyCount += GetLevelData(levelNames[i]).InfiniteScore;
            data.StarCount += GetLevelData(levelNames[i]).StarsCount;

            // Skulls count only the highest difficulty completed per level: Insane gives 3, else
            // VeryHard 2, else Hard 1. A level with all three done adds 3, not 6.
            if (GetLevelData(levelNames[i]).InsaneCompleted)
            {
                data.SkullCount += 3;
            }
            else if (GetLevelData(levelNames[i]).VeryHardCompleted)
            {
                data.SkullCount += 2;
            }
            else if (GetLevelData(levelNames[i]).HardCompleted)
            {
                data.SkullCount += 1;
            }
        }

        return data;
    }

    public static void SaveNewSignShown()
    {
        PlayerPrefsX.SetBool("NewSignShown", true);
    }

    public static bool HasNewSignShown()
    {
        return PlayerPrefsX.GetBool("NewSignShown");
    }

}
