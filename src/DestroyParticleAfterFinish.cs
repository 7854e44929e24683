/*
 * Plays the particle system on start and destroys the object on the first frame that isPlaying
 * reports false.
 */
using UnityEngine;
using System.Collections;

public class DestroyParticleAfterFinish : MonoBehaviour
{
	ParticleSystem m_ps;
	void Start ()
	{
		m_ps = GetComponent<ParticleSystem> ();
		m_ps.Play ();
		StartCoroutine (WaitAndKill ());
	}

	IEnumerator WaitAndKill ()
	{
		while (m_ps.isPlaying) {
			yield return null;
		}

		Destroy (gameObject);
	}
}
