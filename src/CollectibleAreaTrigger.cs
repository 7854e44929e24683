/*
 * Passes trigger entries and exits of the Player-tagged collider on one of three zones to the
 * parent LevelCollectible's flags, which its TryCollect reads. Leaving the InArea zone ends the
 * game as too late and hides the collectible, while the other two zones only clear their flag.
 */
using UnityEngine;

public class CollectibleAreaTrigger : MonoBehaviour
{
	public enum Type
	{
		InArea,
		OK,
		Perfect}

	;

	LevelCollectible m_collectible;

	public Type m_type;
	void Start ()
	{
		m_collectible = GetComponentInParent<LevelCollectible> ();
	}

	private void OnTriggerEnter (Collider col)
	{
		// Once the collectible is collected, the character is dead or the game is over, the flags
		// are frozen and no second game over can fire.
		if (m_collectible.m_collected || !Character.Instance.IsAlive || GameManager.Instance.State == GameState.GameOver)
			return;

		if (col.tag == "Player") {
			if (m_type == Type.InArea) {
				m_collectible.IsInArea = true;
			} else if (m_type == Type.OK) {
				m_collectible.IsInOKArea = true;
			} else if (m_type == Type.Perfect) {
				m_collectible.IsInPerfectArea = true;
			}
		}
	}

	private void OnTriggerExit (Collider col)
	{
		if (m_collectible.m_collected || !Character.Instance.IsAlive || GameManager.Instance.State == GameState.GameOver)
			return;

		if (col.tag == "Player") {
			if (m_type == Type.InArea) {
				m_collectible.IsInArea = false;
				PerformanceIndicator.Instance.ShowTooLate ();
				GameManager.Instance.GameOver (true);
				m_collectible.Hide ();
			} else if (m_type == Type.OK) {
				m_collectible.IsInOKArea = false;
			} else if (m_type == Type.Perfect) {
				m_collectible.IsInPerfectArea = false;
			}
		}
	}
}
