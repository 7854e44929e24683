/*
 * Central in-game UI hub: it routes the Escape key through a swappable BackButtonAction, opens the
 * dialogs and pages, and handles restart, game over and sharing. Screens set BackButtonAction when
 * they open and restore the default exit-dialog action or the restart action when they close, so
 * whoever set it last decides what back does. During the tutorial, back is ignored and the quit
 * button is left alone.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class IngameUIManager : SingletonBehaviour<IngameUIManager> {

    public GameOverLevelHardScreen m_gameOverLevelHardScreen;

    public bool InTutorial { get; set; }
    public MainScreen m_mainScreen;
    public ALVORIAGamePortalInitializer m_alvoria;
    public SettingsPage m_settings;
    public ExitDialog m_exitDialog;
    public LevelSelection m_levelSelection;
    public GameObject m_quitButton;
    public PausePage m_pausePage;
    public IAPDialog m_iapDialog;

    public Action BackButtonAction;

    IEnumerator Start()
    {
        SetDefaultBackButtonAction();

        // Waits one frame so that an InTutorial value set by other scripts during the first frame
        // is seen before the quit button is hidden.
        yield return null;

        if (!InTutorial)
        {
            m_quitButton.SetActive(false);
        }
    }

    void Update()
    {
        // Escape is also what the Android back button reports; a null action makes back do
        // nothing.
        if (!InTutorial && Input.GetKeyUp(KeyCode.Escape) && BackButtonAction != null)
        {
            BackButtonAction.Invoke();
        }
    }

    public void SetDefaultBackButtonAction()
    {
        BackButtonAction = OpenExitDialog;
    }

    public void SetBackButtonRestartAction()
    {
        // Both branches end in Restart; hard mode only changes which method is assigned.
        if (SaveData.IsHardEnabled())
        {
            BackButtonAction = RestartWithHardMode;
        }
        else
        {
            BackButtonAction = Restart;
        }
    }

    public void Restart()
    {
        // Counts restarts and shows an ad once the count reaches the spacing; for example, a
        // spacing of 3 with the count reset to 1 gives an ad on every third restart.
        int gamesBetweenAds = AdManager.GamesBetweenAds;
        if (SaveData.IsHardEnabled())
        {
            gamesBetweenAds = AdManager.HardGamesBetweenAds;
        }

        if (AdManager.AdCount >= gamesBetweenAds)
        {
            AdManager.AdCount = 1;
            AdManager.Instance.ShowAd();
        }
        else
        {
            AdManager.AdCount += 1;
        }

        GameManager.Instance.Restart();
        AudioManager.Instance.StopMusic();
        SceneHandler.RestartLevel();
    }

    public void RestartWithHardMode()
    {
        Restart();
    }

    public void GameOver()
    {
        if (!InTutorial)
        {
            m_quitButton.SetActive(false);
        }

        if (!InTutorial)
        {
            // Cleared so that back does nothing until the game-over screen sets a restart action.
            BackButtonAction = null;

            // Modes are checked in this order, and if none is set, no game-over screen is shown.
            if (SaveData.IsInfiniteEnabled())
            {
                GameOverScreen.Instance.ShowInfinite();
            }
            else if (SaveData.IsStarsEnabled())
            {
                GameOverScreen.Instance.ShowLevel();
            }
            else if (SaveData.IsHardEnabled())
            {
                GameOverScreen.Instance.ShowLevelHard();
            }

            m_mainScreen.GameOver();
        }
    }

    public void PauseGame()
    {
        GameManager.Instance.OnApplicationPause(true);
    }

    public void StartGame()
    {
        if (!InTutorial)
        {
            m_quitButton.SetActive(true);
        }

        m_mainScreen.StartGame();
        // During play, back pauses the game.
        BackButtonAction = PauseGame;
    }

    public void OpenLevelSelection()
    {
        // LevelSelection.Close fades the music back to full volume.
        AudioManager.Instance.FadeMusicVolumeTo(0.3f);
        m_levelSelection.Show();
    }

    public void OpenSettings()
    {
        m_settings.Open();
    }

    public void OpenExitDialog()
    {
        m_exitDialog.Open();
    }

    public void OpenPause()
    {
        m_pausePage.Open();
    }

    public void OpenIAPDialog()
    {
        m_iapDialog.Open();
    }

    public void OpenALVORIA()
    {
        m_alvoria.Initialize();
    }

    public void CloseALVORIA()
    {
        m_alvoria.Close();
    }

    public void SharePlatform(string text)
    {
        // Needs a finished capture, because Screenshot stays null until CaptureScreenshot has run
        // once.
        byte[] bytes = CaptureScreenshot.Instance.Screenshot.EncodeToPNG();
        // FileMode.Create overwrites the previous screenshot, so only one file is kept.
        FileStream file = File.Open(Application.persistentDataPath + "/breakoutninja-screenshot.png", FileMode.Create, FileAccess.Write);
        file.Write(bytes, 0, bytes.Length);
        file.Close();

        // Builds an Android ACTION_SEND intent through Java interop that carries the PNG as a file
        // URI plus a subject and text. It is wrapped in a chooser titled Share and started from
        // Unity's current activity.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file:///" + Application.persistentDataPath + "/breakoutninja-screenshot.png");
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Breakout Ninja");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");
        currentActivity.Call("startActivity", jChooser);
    }

    public void Share()
    {
        // Uses the same mode order as GameOver; the message depends on the mode and, for hard, on
        // whether the level was completed.
        if (SaveData.IsInfiniteEnabled())
        {
            SharePlatform("I just scored " + GameManager.Instance.Score.ToString() + " in Breakout Ninja! Can you beat me?");
        }
        else if (SaveData.IsStarsEnabled())
        {
            SharePlatform("I'm the best Breakout Ninja everrr!");
        }
        else if (SaveData.IsHardEnabled())
        {
            bool completed = IngameUIManager.Instance.m_gameOverLevelHardScreen.LevelCompleted;
            if (completed)
            {
                SharePlatform("I just finished an insanely HARD level in Breakout Ninja!");
            }
            else
            {
                SharePlatform("This level is IMPOSSIBLE to finish!");
            }
        }
        else
        {
            SharePlatform("1) Play Breakout Ninja 2) Procrastinate the rest of the day");
        }
    }

    public void GiveNoAds()
    {
        // Persists the purchase, which LevelButton also treats as unlocking every level.
        SaveData.SetNoAds();
        m_mainScreen.HideAdButton();
    }

    public void DeletePlayerPrefs()
    {
        // Erases every PlayerPrefs key for the app.
        PlayerPrefs.DeleteAll();
    }
}
