/*
 * Shows an exit confirmation. Opening it makes back quit the app, and cancelling hides it and
 * restores the default back action.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour {

    public GameObject m_content;

    public void Open()
    {
        m_content.SetActive(true);
        IngameUIManager.Instance.BackButtonAction = Exit;
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void Cancel()
    {
        m_content.SetActive(false);
        IngameUIManager.Instance.SetDefaultBackButtonAction();
    }
}
