/*
 * Debug keys checked each frame. D deletes all PlayerPrefs, R reloads the current scene, and C
 * forces the level to end as completed.
 */
using UnityEngine;

public class CommonShortcutKeys : MonoBehaviour {
	void Update () {
		if (Input.GetKeyDown (KeyCode.D)) {
			PlayerPrefs.DeleteAll ();
		}
		if (Input.GetKeyDown (KeyCode.R)) {
			SceneHandler.RestartLevel ();
		}
		if (Input.GetKeyDown (KeyCode.C)) {
			AudioManager.Instance.PlaySFX (AudioManager.Instance.Clips.gong, 1, 1);
			string mode = SaveData.GetPreviouslyLoadedLevelData().LevelMode;
			// Normal-mode stars are saved only if the last loaded level's mode string matches the
			// Stars enum name.
			if (mode == SaveData.SavedLevelData.Mode.Stars.ToString()) {
				LevelData.Instance.SaveNormalModeStars ();
			}
			GameManager.Instance.GameOver (false);
			CameraFollow.Instance.Shake (0.5f, 0.93f, 3f);
			if (SaveData.IsHardEnabled()) {
				LevelData.Instance.SaveHardModeCompleted ();
			}
			// This marks the hard-mode game-over screen as a completed level.
			IngameUIManager.Instance.m_gameOverLevelHardScreen.LevelCompleted = true;
		}
	}
}
