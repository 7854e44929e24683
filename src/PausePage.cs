using UnityEngine;

public class PausePage : MonoBehaviour
{
	public GameObject m_content;

	/// <summary>
	/// Pausing routes Back to restart. Continue routes it back to pausing again.
	/// </summary>
	public void Open()
	{
		m_content.SetActive (true);
		SingletonBehaviour<GameManager>.Instance.Pause ();
		SingletonBehaviour<IngameUIManager>.Instance.SetBackButtonRestartAction ();
	}

	public void Continue()
	{
		SingletonBehaviour<GameManager>.Instance.Unpause ();
		m_content.SetActive (false);
		SingletonBehaviour<IngameUIManager>.Instance.BackButtonAction = SingletonBehaviour<IngameUIManager>.Instance.PauseGame;
	}

}
