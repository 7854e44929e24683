/*
 * Plays the shared button-click sound effect each time this object's Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(AudioSource))]
public class ButtonClickAudio : MonoBehaviour {
	void Start () {
		gameObject.GetComponent<Button> ().onClick.AddListener (PlayClickAudio);
	}

	void PlayClickAudio() {
		AudioManager.Instance.PlaySFX (AudioManager.Instance.Clips.buttonClick, 1,1);
	}
}
