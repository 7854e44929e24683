/*
 * Toggles three tutorial panels: each Show method activates one panel without hiding the others,
 * and HideTutorial deactivates all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScreen : MonoBehaviour
{
	public GameObject m_tapAnywhereContent;
	public GameObject m_centerTut;
	public GameObject m_tutorialOver;

	public void ShowTapAnywhere()
	{
		m_tapAnywhereContent.SetActive (true);
	}

	public void ShowCenterTut()
	{
		m_centerTut.SetActive (true);
	}

	public void ShowTutorialOver()
	{
		m_tutorialOver.SetActive (true);
	}

	public void HideTutorial()
	{
		m_tapAnywhereContent.SetActive (false);
		m_centerTut.SetActive (false);
		m_tutorialOver.SetActive (false);
	}
}
