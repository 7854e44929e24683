/*
 * Level list page: it shows resource totals, swaps itself with the main buttons, and hands the
 * back button to its own Close while open. It also switches between the list and the unlock popup
 * for a chosen scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    public GameObject m_levelContent;

    public UnlockLevelPopup m_unlockLevelPopup;

    public Text m_pointsText;
    public Text m_starsText;
    public Text m_skullsText;

    private void Start()
    {
        // Totals are read once at Start, not on each Show.
        SaveData.ResourceData resources = SaveData.GetResourceData();
        m_pointsText.text = resources.TrophyCount.ToString();
        m_starsText.text = resources.StarCount.ToString();
        m_skullsText.text = resources.SkullCount.ToString();
    }

    public void Show()
    {
        IngameUIManager.Instance.m_mainScreen.HideMainButtons(true);
        IngameUIManager.Instance.BackButtonAction = Close;
        m_levelContent.SetActive(true);
    }

    public void Close()
    {
        // Undoes the music fade started by IngameUIManager.OpenLevelSelection.
        AudioManager.Instance.FadeMusicVolumeTo(1f);
        IngameUIManager.Instance.m_mainScreen.ShowMainButtons();
        IngameUIManager.Instance.SetDefaultBackButtonAction();
        m_levelContent.SetActive(false);
    }

    public void OpenUnlockDialog(string scene)
    {
        m_levelContent.SetActive(false);
        // The popup is activated before Open and receives its scene afterwards.
        m_unlockLevelPopup.gameObject.SetActive(true);
        m_unlockLevelPopup.Open();
        m_unlockLevelPopup.SetSceneToHandle(scene);
    }

    public void CloseUnlockDialog()
    {
        m_levelContent.SetActive(true);
        m_unlockLevelPopup.gameObject.SetActive(false);
    }

    public void OpenMoreGames()
    {
        Close();
        IngameUIManager.Instance.OpenALVORIA();
    }
}
