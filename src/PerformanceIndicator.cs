/*
 * Shows one hit-feedback label at a time (perfect, too soon, too late or failed) through a
 * singleton. Each Show call first stops the animation and hides every label. Perfect plays the
 * combo clip, while the other three share m_perfectClip.
 */
using UnityEngine;

public class PerformanceIndicator : SingletonBehaviour<PerformanceIndicator>
{
	public Animation m_animator;
	public AnimationClip m_perfectClip;
	public AnimationClip m_perfectComboClip;
	public GameObject m_perfectContent;
	public GameObject m_tooLateContent;
	public GameObject m_tooSoonContent;
	public GameObject m_failContent;

	void Start()
	{
		HideAll ();
	}

	void HideAll()
	{
		m_animator.Stop ();

		m_perfectContent.SetActive (false);
		m_tooLateContent.SetActive (false);
		m_tooSoonContent.SetActive (false);
		m_failContent.SetActive (false);
	}

	public void ShowPerfect()
	{
		HideAll ();
		
		m_perfectContent.SetActive (true);
		
		m_animator.Play (m_perfectComboClip.name);
	}

	public void ShowTooSoon()
	{
		HideAll ();
		
		m_tooSoonContent.SetActive (true);

		m_animator.Play (m_perfectClip.name);
	}

	public void ShowTooLate()
	{
		HideAll ();
		
		m_tooLateContent.SetActive (true);
		
		m_animator.Play (m_perfectClip.name);
	}

	public void ShowFailed()
	{
		HideAll ();

		m_failContent.SetActive (true);

		m_animator.Play (m_perfectClip.name);
	}
}
