/*
 * Drives the main-screen HUD. On start it fills the rank labels and, outside the tutorial, sets
 * the mode title and best score for infinite, stars or hard play, then turns on the start input.
 * While enabled it listens for GameManager score changes to refresh the score, flash the perfect
 * indicator and raise the best-score label. StartGame, ShowMainButtons, HideMainButtons and
 * GameOver switch the button and score panels as play begins and ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class MainScreen : MonoBehaviour
{
	public Text m_scoreText;
	public Text m_bestScoreText;
	public Text m_tapToStartText;
	public GameObject m_bestScoreContent;
	public PerformanceIndicator m_perfIndicator;
	public Animation m_mainButtons;
	public AnimationClip m_mainButtonsAppearClip;
	public AnimationClip m_mainButtonsDisappearClip;
	public GameObject m_startInputArea;
	public GameObject m_rankContent;
	public Text[] m_rankTexts;
	public GameObject m_noAdsButton;
	public Text m_modeText;

	public GameObject m_hardSign;

	IEnumerator Start()
	{
		// Input stays off until setup finishes, so a tap cannot start the game before the labels
		// are filled.
		m_startInputArea.SetActive (false);

		for (int i = 0; i < m_rankTexts.Length; i++)
		{
			m_rankTexts [i].text = SaveData.LevelNames [SaveData.GetXPLevel ()];
		}

		HideAdButton ();

		// Waits until the end of the first frame before reading tutorial state and saved level
		// data.
		yield return new WaitForEndOfFrame ();

		if (!IngameUIManager.Instance.InTutorial)
		{
			m_hardSign.SetActive (false);

			m_modeText.text = SaveData.GetPreviouslyLoadedLevelData ().Name;
			
			// The mode checks run in this order, so if several flags are set, infinite mode wins
			// over stars, and stars over hard.
			if (SaveData.IsInfiniteEnabled ())
			{
				m_bestScoreText.text = SaveData.GetPreviouslyLoadedLevelData ().InfiniteScore.ToString () ;
			}
			
			else if (SaveData.IsStarsEnabled ())
			{
				m_rankContent.SetActive (false);

				m_bestScoreText.text = SaveData.GetPreviouslyLoadedLevelData ().StarsScore.ToString ();
				m_modeText.text = "STARS: "+m_modeText.text;
			}
			
			else if (SaveData.IsHardEnabled ())
			{
				m_rankContent.SetActive (false);

				m_scoreText.gameObject.SetActive (false);
				m_bestScoreContent.SetActive (false);

				m_hardSign.SetActive (true);
				
				string levelMode = SaveData.GetPreviouslyLoadedLevelData ().LevelMode;
				
				// LevelMode is stored as text, so it is compared with enum names such as
				// "VeryHard"; any other value leaves the title without a prefix.
				if (levelMode == SaveData.SavedLevelData.Mode.Hard.ToString ())
				{
					m_modeText.text = "HARD: " + m_modeText.text;
				}

				else if (levelMode == SaveData.SavedLevelData.Mode.VeryHard.ToString ())
				{
					m_modeText.text = "VERY HARD: " + m_modeText.text;
				}

				else if (levelMode == SaveData.SavedLevelData.Mode.Insane.ToString ())
				{
					m_modeText.text = "INSANE: " + m_modeText.text;
				}
			}
		}

		// The start input comes back on 0.1 seconds after setup.
		yield return new WaitForSeconds (0.1f);
		m_startInputArea.SetActive (true);
	}

	public void HideAdButton()
	{
		if (SaveData.GetNoAds ())
			m_noAdsButton.SetActive (false);
	}

	void OnEnable()
	{
		GameManager.OnScoreChange += UpdateScore;
	}

	void OnDisable()
	{
		GameManager.OnScoreChange -= UpdateScore;
	}

	void UpdateScore(int addedScore)
	{
		// A score gain of exactly 2 counts as a perfect hit.
		if (addedScore == 2)
		{
			m_perfIndicator.ShowPerfect ();
		}

		m_scoreText.text = GameManager.Instance.Score.ToString ();


		// The live best is measured against the record the label shows: StarsScore in stars mode,
		// InfiniteScore otherwise.
		SaveData.SavedLevelData data = SaveData.GetPreviouslyLoadedLevelData();
		if (GameManager.Instance.Score>(SaveData.IsStarsEnabled () ? data.StarsScore : data.InfiniteScore))
		{
			m_bestScoreText.text = GameManager.Instance.Score.ToString ();
		}
	}

	public void StartGame()
	{
		m_rankContent.SetActive (false);
		m_bestScoreContent.SetActive (false);

		m_startInputArea.SetActive (false);
		m_tapToStartText.gameObject.SetActive (false);

		if (!IngameUIManager.Instance.InTutorial)
			HideMainButtons ();
	}

	public void ShowMainButtons()
	{
		m_mainButtons.Stop ();
		m_mainButtons.Play (m_mainButtonsAppearClip.name);

		// Stars and infinite modes show the score panels; hard mode shows only the hard sign.
		if (SaveData.IsStarsEnabled() || SaveData.IsInfiniteEnabled () )
		{
			m_scoreText.gameObject.SetActive (true);
			m_bestScoreContent.SetActive (true);
		}
		else if (SaveData.IsHardEnabled())
		{
			m_hardSign.SetActive (true);
		}
	}

	/// <summary>
	/// With the default false only the disappear animation plays; passing true also hides the
	/// score, the best score and the hard sign.
	/// </summary>
	public void HideMainButtons(bool hideScore=false)
	{
		m_mainButtons.Stop ();
		m_mainButtons.Play (m_mainButtonsDisappearClip.name);

		if (hideScore)
		{
			m_hardSign.SetActive (false);

			m_scoreText.gameObject.SetActive (false);
			m_bestScoreContent.SetActive (false);
		}
	}

	public void GameOver()
	{
		// Hard mode has no best score, so that panel stays hidden.
		if (!SaveData.IsHardEnabled())
		{
			m_bestScoreContent.SetActive (true);
		}
	}
}
