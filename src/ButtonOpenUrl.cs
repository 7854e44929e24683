using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonOpenUrl : MonoBehaviour {
	public String m_iOSUrl;
	public String m_androidUrl;

	/// <summary>
	/// The listener is added on enable and removed on disable, so repeated enabling does not
	/// register it twice.
	/// </summary>
	void OnEnable() {
		GetComponent<Button> ().onClick.AddListener (Open);
	}

	void OnDisable() {
		GetComponent<Button> ().onClick.RemoveListener (Open);
	}

	public void Open() {
		// The Windows editor uses the iOS URL, and other platforms open nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			Application.OpenURL (m_iOSUrl);
		} else if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL (m_androidUrl);
		}
	}
}
