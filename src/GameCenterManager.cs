/*
 * Wraps the Unity Social API, backed by the Google Play Games plugin, for achievements and
 * leaderboards. The component activates the plugin and signs the user in once at startup and then
 * survives scene loads. The static reporting and UI methods all return silently while no user is
 * authenticated. Achievement IDs are plain string constants, while leaderboards go through an enum
 * that indexes a parallel array of platform IDs.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public static class AchievementId
{
	public static readonly string Highscore100 = "ACHIEVEMENT_ID_HIGHSCORE100";
	public static readonly string Highscore200 = "ACHIEVEMENT_ID_HIGHSCORE200";
	public static readonly string Highscore300 = "ACHIEVEMENT_ID_HIGHSCORE300";
	public static readonly string Kawaii = "ACHIEVEMENT_ID_KAWAII";
	public static readonly string Playah = "ACHIEVEMENT_ID_PLAYAH";
	public static readonly string Fighter= "ACHIEVEMENT_ID_FIGHTER";
	public static readonly string Jumper = "ACHIEVEMENT_ID_JUMPER";
	public static readonly string Breaker = "ACHIEVEMENT_ID_BREAKER";
	public static readonly string Hard = "ACHIEVEMENT_ID_HARD";
    public static readonly string VeryHard = "ACHIEVEMENT_ID_VERY_HARD";
    public static readonly string Insane = "ACHIEVEMENT_ID_INSANE";
}

public static class LeaderboardID
{
    public enum ID
    {
        InfiniteTheEscape,
        InfiniteOnTheRoof,
        InfiniteJunkyard,
        InfiniteWilderness
    }
	 

    /// <summary>
    /// Entries must stay in the same order as the ID enum, because GetPlatformID indexes by the
    /// enum's integer value; InfiniteJunkyard is 2 and maps to the third string.
    /// </summary>
    public static readonly string[] PlatformIDs =
    {
        "LEADERBOARD_ID_INFINITE_THE_ESCAPE",
        "LEADERBOARD_ID_INFINITE_ON_THE_ROOF",
        "LEADERBOARD_ID_INFINITE_JUNKYARD",
        "LEADERBOARD_ID_INFINITE_WILDERNESS"
    };

    public static string GetPlatformID(ID id)
    {
        return PlatformIDs[(int)id];
    }
}

public class GameCenterManager : MonoBehaviour
{
    public static string m_currentLeaderboardID;

    void Start()
    {
        // Keeps this object alive across scene loads, so the sign-in done here persists for the
        // whole session.
        DontDestroyOnLoad(this);
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Activate makes Play Games the provider behind Social, so it runs before the
        // authentication check below.
        PlayGamesPlatform.Activate();
        if (!Social.Active.localUser.authenticated)
        {            
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                    Debug.Log("Authentication successful");
                else
                    Debug.Log("Authentication failed");
            });
        }
    }

    /// <summary>
    /// progress is a percentage; callers pass 100.0 to unlock an achievement outright.
    /// </summary>
    public static void ReportProgress(string id, double progress)
    {
        if (!Social.localUser.authenticated) {
            return;
        }

        Social.ReportProgress(id, progress, (bool success) =>
        {
            if (success)
                Debug.Log("Reported: " + id + " with progress: " + progress + " State: " + success);
            else
                Debug.Log("Failed to report: " + id);
        });
    }

    public static void ReportHighscore(long score, LeaderboardID.ID id)
    {
        if (!Social.localUser.authenticated) {
            return;
        }

        // Converts the enum to its platform string before submitting; the result callback takes no
        // action.
        Social.ReportScore(score, LeaderboardID.GetPlatformID(id), success =>
        {
        });
    }

    public static void ShowAchievementsUI()
    {
        if (!Social.localUser.authenticated) {
            return;
        }

        Social.ShowAchievementsUI();
    }

    public static void ShowLeaderboardUI()
    {
        if (!Social.localUser.authenticated) {
            return;
        }

        Social.ShowLeaderboardUI();
    }
}
