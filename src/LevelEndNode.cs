/*
 * The first time the player enters its trigger, plays the end animation and gong, fades the
 * footsteps, saves stars in Stars mode, calls GameOver with false, shakes the camera, records
 * hard-mode progress when enabled and marks the hard game-over screen as completed.
 */
using UnityEngine;

public class LevelEndNode : MonoBehaviour
{
	bool m_collected = false;

	public Animation m_animator;

	private void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Player" && !m_collected) {
			m_collected = true;
			m_animator.Play ();

			AudioManager.Instance.PlaySFX (AudioManager.Instance.Clips.gong, 1f, 1f);
			AudioManager.Instance.FadeOutFootsteps ();

			string levelMode = SaveData.GetPreviouslyLoadedLevelData ().LevelMode;
			if (levelMode == SaveData.SavedLevelData.Mode.Stars.ToString ()) {
				LevelData.Instance.SaveNormalModeStars ();
			}

			GameManager.Instance.GameOver (false);

			// Example: power 0.5 with damper 0.93 leaves a jitter range of about ±0.24 by the
			// tenth frame.
			CameraFollow.Instance.Shake (0.5f, 0.93f, 3f);

			if (SaveData.IsHardEnabled ()) {
				LevelData.Instance.SaveHardModeCompleted ();
			}

			IngameUIManager.Instance.m_gameOverLevelHardScreen.LevelCompleted = true;
		}
	}
}
