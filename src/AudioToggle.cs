/*
 * Tints an image to show whether audio is muted, both at start and after each toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggle : MonoBehaviour {
	public Image m_colorable;
	public Color m_enabledColor;
	public Color m_disabledColor;

	// Use this for initialization
	void Start () {
		SetColors ();
	}

	void SetColors() {
		bool isAudioMuted = SaveData.IsAudioMuted ();

		if (isAudioMuted) {
			m_colorable.color = m_disabledColor;
		} else {
			m_colorable.color = m_enabledColor;
		}
	}

	public void Toggle() {
		// The new state is the opposite of the saved one, and the colors are then re-read from
		// saved data.
		AudioManager.SetAudioMuted (!SaveData.IsAudioMuted ());
		SetColors ();
	}
}
