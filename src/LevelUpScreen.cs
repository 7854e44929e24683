/*
 * Plays the level-up sequence inside a GameOverEndlessScreen: the rank title appears after 1
 * second, the level sound 0.25 seconds later and the OK button 1.75 seconds after that, 3 seconds
 * in all. Close plays the wizard's disappear clip, waits 0.5 seconds, returns control to the
 * game-over screen and then deactivates this object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelUpScreen : MonoBehaviour
{
	public Text m_title;
	public Animation m_wizardAnim;
	public AnimationClip m_wizardAnimDisappear;
	public GameObject m_titleContent;
	public GameObject m_buttonOK;

	GameOverEndlessScreen m_gameOverScreen;


	IEnumerator Start ()
	{
		m_gameOverScreen = GetComponentInParent<GameOverEndlessScreen> ();

		m_buttonOK.SetActive (false);
		m_titleContent.SetActive (false);

		m_title.text = SaveData.GetRank ();

		yield return new WaitForSeconds (1.0f);

		m_titleContent.SetActive (true);

		yield return new WaitForSeconds (0.25f);

		AudioManager.Instance.PlaySFX (AudioManager.Instance.Clips.levelClips [SaveData.GetXPLevel ()],1,0.98f);

		yield return new WaitForSeconds (1.75f);

		m_buttonOK.SetActive (true);

		// The back button is bound to Close only once the OK button is visible.
		IngameUIManager.Instance.BackButtonAction = Close;

	}

	public void Close()
	{
		StartCoroutine (CloseRoutine ());
	}

	IEnumerator CloseRoutine()
	{
		m_buttonOK.SetActive (false);
		m_titleContent.SetActive (false);

		m_wizardAnim.Play (m_wizardAnimDisappear.name);

		yield return new WaitForSeconds (0.5f);
		m_gameOverScreen.ReturnFromLevelUp ();

		gameObject.SetActive (false);
	}
}
