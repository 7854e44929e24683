/*
 * A timing target driven by triggers: child CollectibleAreaTrigger zones set IsInArea, IsInOKArea
 * and IsInPerfectArea, and TryCollect grades the press from those flags. The perfect zone scores 2
 * and the OK zone scores 1, each applying m_action and m_force to the character and showing the
 * matching effect. Inside only the outer zone the press fails with a game over. Disappear hides
 * the visuals and destroys the object three seconds later.
 */
using UnityEngine;
using System.Collections;

public class LevelCollectible : MonoBehaviour
{
	public SpriteRenderer m_bgOK;
	public SpriteRenderer m_bgPerfect;

	public bool IsInArea { get; set; }

	public bool IsInOKArea { get; set; }

	public bool IsInPerfectArea { get; set; }

	public Character.Action m_action;
	public Vector3 m_force;
	public GameObject[] m_visuals;
	public Transform m_animParent;

	public GameObject m_particleCollectOKPrefab;
	GameObject m_particleCollectOK;
	public GameObject m_particleCollectPerfectPrefab;
	GameObject m_particleCollectPerfect;

	/// <summary>
	/// Public because the area triggers read it to stop forwarding once collected.
	/// </summary>
	public bool m_collected;
	Character m_player;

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

	public void TryCollect ()
	{
		// Perfect is checked first, so when both inner flags are set the higher score wins.
		if (!IsInArea || !Character.Instance.IsAlive || m_collected)
			return;

		if (IsInPerfectArea) {
			GameManager.Instance.AddScore (2);
			Collect ();
			m_particleCollectPerfect.SetActive (true);
		} else if (IsInOKArea) {
			GameManager.Instance.AddScore (1);
			Collect ();
			m_particleCollectOK.SetActive (true);
		} else if (IsInArea && Character.Instance.IsAlive) {
			StartCoroutine (Disappear ());
			for (int i = 0, length = m_visuals.Length; i < length; i++)
				m_visuals [i].SetActive (false);

			PerformanceIndicator.Instance.ShowFailed ();
			GameManager.Instance.GameOver (true);
		}
	}

	void Collect ()
	{
		// This guard keeps a repeated call from applying the action to the character twice.
		if (m_collected)
			return;

		m_collected = true;
		m_player.ApplyAction (m_action, m_force);
		StartCoroutine (Disappear ());
	}

	/// <summary>
	/// Only switches the visuals off; unlike Disappear, it does not destroy the object.
	/// </summary>
	public void Hide ()
	{
		for (int i = 0, length = m_visuals.Length; i < length; i++)
			m_visuals [i].SetActive (false);
	}

	IEnumerator Disappear ()
	{
		for (int i = 0, length = m_visuals.Length; i < length; i++)
			m_visuals [i].SetActive (false);

		yield return new WaitForSeconds (3);
		Destroy (gameObject);
	}
}
