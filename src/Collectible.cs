/*
 * Grades a press of TryCollect by the player's x distance from this object: within 0.26 units it
 * scores 2 with the perfect effect, within 1.1 it scores 1 with the OK effect, and anywhere else
 * inside m_inAreaRadius it fails with a too-soon game over. A scoring press hands m_action and
 * m_force to the character and raises OnCollected with whether it was perfect. Update ends the
 * game as too late once the player passes more than 1.1 units beyond it without collecting.
 * Colours follow palette changes while enabled, and Start creates both collect effects hidden
 * under m_animParent.
 */
using UnityEngine;
using System.Collections;

public class Collectible : MonoBehaviour
{
	/// <summary>
	/// Static, so every Collectible raises it: true for a perfect hit, false for an OK one.
	/// </summary>
	public static System.Action<bool> OnCollected;

	public SpriteRenderer m_bgOK;
	public SpriteRenderer m_bgPerfect;

	public Character.Action m_action;
	public Vector3 m_force;
	public GameObject[] m_visuals;
	public Transform m_animParent;

	public GameObject m_particleCollectOKPrefab;
	GameObject m_particleCollectOK;
	public GameObject m_particleCollectPerfectPrefab;
	GameObject m_particleCollectPerfect;

	bool m_collected;
	Character m_player;

	/// <summary>
	/// The judging bands on x distance: 0.26 is perfect, 1.1 is acceptable, and m_inAreaRadius is
	/// the outer edge where a press still counts.
	/// </summary>
	public float m_inAreaRadius = 1.8f;
	private float m_acceptableRadius = 1.1f;
	private float m_perfectRadius = 0.26f;

	private void OnEnable ()
	{
		PaletteController.OnPaletteChanged += ChangeColors;
	}

	private void OnDisable ()
	{
		PaletteController.OnPaletteChanged -= ChangeColors;
	}

	void ChangeColors ()
	{
		m_bgOK.color = PaletteController.Instance.m_currentPalette.CollectibleOKColor;
		m_bgPerfect.color = PaletteController.Instance.m_currentPalette.CollectiblePerfectColor;
	}

	private void Start ()
	{
		ChangeColors ();
		var particle = Instantiate (m_particleCollectOKPrefab, transform.position, Quaternion.identity);
		particle.transform.parent = m_animParent;
		m_particleCollectOK = particle;
		m_particleCollectOK.SetActive (false);

		particle = Instantiate (m_particleCollectPerfectPrefab, transform.position, Quaternion.identity);
		particle.transform.parent = m_animParent;
		m_particleCollectPerfect = particle;
		m_particleCollectPerfect.SetActive (false);

		m_player = Character.Instance;
	}

	void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.yellow;
		// Each box is twice its radius wide, and the heights shrink so the three bands can be told
		// apart.
		Gizmos.DrawWireCube (transform.position, new Vector3 (m_inAreaRadius * 2, 1, 0));
		Gizmos.DrawWireCube (transform.position, new Vector3 (m_acceptableRadius * 2, 0.75f, 0));
		Gizmos.DrawWireCube (transform.position, new Vector3 (m_perfectRadius * 2, 0.5f, 0));
	}

	public void TryCollect ()
	{
		// A press does nothing if the player is outside the outer band, is dead, or this object is
		// already collected.
		if (!IsPlayerInRadius (m_inAreaRadius) || !Character.Instance.IsAlive || m_collected)
			return;

		if (IsPlayerInRadius (m_perfectRadius)) {
			GameManager.Instance.AddScore (2);
			Collect ();
			m_particleCollectPerfect.SetActive (true);

			if (OnCollected != null)
				OnCollected.Invoke (true);
		} else if (IsPlayerInRadius (m_acceptableRadius)) {
			GameManager.Instance.AddScore (1);
			Collect ();
			m_particleCollectOK.SetActive (true);

			if (OnCollected != null)
				OnCollected.Invoke (false);
		} else if (IsPlayerInRadius (m_inAreaRadius) && Character.Instance.IsAlive) {
			StartCoroutine (Disappear ());
			for (int i = 0, length = m_visuals.Length; i < length; i++)
				m_visuals [i].SetActive (false);

			PerformanceIndicator.Instance.ShowTooSoon ();
			GameManager.Instance.GameOver (true);
		}
	}

	void Update ()
	{
		// Only the player's side past the centre is checked here, so running 1.1 units beyond an
		// uncollected target fails the run.
		if (m_player.transform.position.x > transform.position.x + m_acceptableRadius && !m_collected && Character.Instance.IsAlive) {
			PerformanceIndicator.Instance.ShowTooLate ();
			GameManager.Instance.GameOver (true);

			for (int i = 0, length = m_visuals.Length; i < length; i++)
				m_visuals [i].SetActive (false);
		}
	}

	void Collect ()
	{
		m_collected = true;
		m_player.ApplyAction (m_action, m_force);
		StartCoroutine (Disappear ());
	}

	IEnumerator Disappear ()
	{
		for (int i = 0, length = m_visuals.Length; i < length; i++)
			m_visuals [i].SetActive (false);

		yield return new WaitForSeconds (3);
		Destroy (gameObject);
	}

	bool IsPlayerInRadius (float radius)
	{
		// Example: with this object at x 10 and the player at 9.8, dist is 0.2 and passes the 0.26
		// perfect band. At exactly the same x both values are 0, which fails every band.
		float dist = transform.position.x - m_player.transform.position.x;
		float dist2 = m_player.transform.position.x - transform.position.x;
		return (dist < radius && dist > 0) || (dist2 < radius && dist2 > 0);
	}
}
