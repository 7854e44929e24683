/*
 * Adjusts the main-screen buttons at start: the new sign shows only until SaveNewSignShown has
 * recorded it once, and on Android the Android-only buttons are enabled and the iOS-only ones
 * disabled.
 */
using UnityEngine;

public class MainScreenButtons : MonoBehaviour
{
	public GameObject[] m_buttonsIOSOnly;
	public GameObject[] m_buttonsAndroidOnly;
	public GameObject m_newSign;

	void Start()
	{
		if (SaveData.HasNewSignShown ())
		{
			m_newSign.SetActive (false);
		}
		SaveData.SaveNewSignShown ();

		if (Application.platform == RuntimePlatform.Android)
		{
			for (int i = 0; i < m_buttonsAndroidOnly.Length; i++)
			{
				m_buttonsAndroidOnly [i].SetActive (true);
			}

			for (int i = 0; i < m_buttonsIOSOnly.Length; i++)
			{
				m_buttonsIOSOnly [i].SetActive (false);
			}
		}
	}

	public void HideNewSign()
	{
		m_newSign.SetActive (false);
	}

}
