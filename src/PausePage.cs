/*
 * Open shows the pause panel, pauses the game and maps the back button to restart; Continue
 * reverses this and maps the back button to pausing again.
 */
using UnityEngine;

public class PausePage : MonoBehaviour
{
	public GameObject m_content;

	public void Open()
	{
		m_content.SetActive (true);
		GameManager.Instance.Pause ();
		IngameUIManager.Instance.SetBackButtonRestartAction ();
	}

	public void Continue()
	{
		GameManager.Instance.Unpause ();
		m_content.SetActive (false);
		IngameUIManager.Instance.BackButtonAction = IngameUIManager.Instance.PauseGame;
	}

}
