/*
 * Three seconds after Die, stops the eye particles, scales the eye sprite colours by 0.99 each
 * frame for 2.5 seconds, then multiplies them by zero, alpha included.
 */
using UnityEngine;
using System.Collections;

public class CharacterEyes : MonoBehaviour
{
	public ParticleSystem[] m_particles;
	public SpriteRenderer[] m_eyes;

	public void Die ()
	{
		StartCoroutine (DieSequence ());
	}

	IEnumerator DieSequence ()
	{
		yield return new WaitForSeconds (3);

		for (int i = 0; i < m_particles.Length; i++)
			m_particles [i].Stop ();

		float timer = 0f;
		while (timer < 2.5f) {
			timer += Time.deltaTime;

			for (int i = 0; i < m_eyes.Length; i++)
				m_eyes [i].color *= 0.99f;

			yield return null;
		}

		for (int i = 0; i < m_eyes.Length; i++)
			m_eyes [i].color *= 0f;
	}
}
