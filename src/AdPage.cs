/*
 * Shows a full-screen ad panel at most once every few starts, unless saved data turns ads off. The
 * static PlayTimes counter survives scene reloads and counts each Start. On Android the panel
 * always shows Monkeyrama; elsewhere it shows Monkeyrama or SpaceBang at random. Close hides the
 * panel.
 */
using UnityEngine;

public class AdPage : MonoBehaviour {
	public GameObject m_content;
	public GameObject m_monkeyrama;
	public GameObject m_spaceBang;
	public static int PlayTimes = 0;

	// Use this for initialization
	void Start () {
		// With ads off, the function returns before counting, so PlayTimes stays unchanged.
		if (SaveData.GetNoAds ()) {
			return;
		}

		PlayTimes++;
		int TimesUntilAdShown = 7;
		if (SaveData.IsHardEnabled()) {
			TimesUntilAdShown = 15;
		}

		// With a threshold of 7, the seventh start shows the panel and resets the count to 0.
		if (PlayTimes >= TimesUntilAdShown) {
			if(Application.platform == RuntimePlatform.Android){
				ShowMonkeyrama ();
				PlayTimes = 0;
				return;
			}
			// The integer Random.Range excludes its upper bound, so this gives 0 or 1, a 50/50
			// pick.
			int randomInt = UnityEngine.Random.Range(0, 2);
			PlayTimes = 0;
			if (randomInt == 0) {
				ShowMonkeyrama ();
			} else {
				ShowSpaceBang ();
			}
		}
	}

	void ShowMonkeyrama() {
		m_content.SetActive(true);
		m_monkeyrama.SetActive(true);
		m_spaceBang.SetActive(false);
	}

	void ShowSpaceBang() {
		m_content.SetActive(true);
		m_monkeyrama.SetActive(false);
		m_spaceBang.SetActive(true);
	}

	public void Close() {
		m_content.SetActive(false);
	}
}
