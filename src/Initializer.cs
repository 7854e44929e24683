/*
 * Startup script: caps the frame rate at 60 and waits 0.1 s. It then runs a one-time copy of the
 * old BestScore into the Level001Endless key. Finally it loads the last played scene if the
 * tutorial was played or is skipped, and loads the tutorial otherwise.
 */
using System.Collections;
using UnityEngine;

public class Initializer : MonoBehaviour
{
    public bool m_skipTutorial;
    
    private IEnumerator Start()
    {
        Application.targetFrameRate = 60;

        yield return new WaitForSeconds(0.1f);

        HighscoreHackBetweenUpdates();
        
        if (SaveData.HasPlayedTutorial() || m_skipTutorial)
        {
            SceneHandler.LoadPreviouslyLoadedSceneWithLoadingScreen();
        }
        else
        {
            SceneHandler.LoadTutorial();
        }
    }

    /// <summary>
    /// The body runs only until HasLaunchedAfterUpdate is set, which it does at its end, so later
    /// launches skip the migration.
    /// </summary>
    private void HighscoreHackBetweenUpdates()
    {
        var hasLaunched = PlayerPrefsX.GetBool("HasLaunchedAfterUpdate");

        if (!hasLaunched)
        {
            SaveData.SavePreviousLevelData("INFINITE: The Escape", "Level001Endless", SaveData.SavedLevelData.Mode.Infinite);
            
            var score = PlayerPrefs.GetInt("BestScore");
            PlayerPrefs.SetInt("Level001Endless", score);
            PlayerPrefsX.SetBool("HasLaunchedAfterUpdate", true);
        }
    }
}
