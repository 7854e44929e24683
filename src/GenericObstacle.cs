/*
 * Keeps its rigidbodies kinematic until a living character's Player-tagged collider enters its
 * trigger. Then it releases each body with the same right and up impulse and z spin, can spawn a
 * hit effect at the y offset, plays the clip at m_volume and destroys itself if m_destroyOnTrigger
 * is set.
 */
using UnityEngine;

public class GenericObstacle : MonoBehaviour
{
	public Collider[] m_colliders;
	public Rigidbody[] m_rigidbodies;

	public float m_hitParticleYOffset;

	public GameObject m_hitParticle;

	public float m_destroyForceUp;
	public float m_destroyForceRight;
	public float m_destroyAngularVelocity;
	public bool m_destroyOnTrigger;
	public AudioClip m_destroyAudioClip;
	public float m_volume;

	bool m_alive = true;

	private void Start ()
	{
		for (int i = 0; i < m_rigidbodies.Length; i++) {
			m_rigidbodies [i].isKinematic = true;
		}
	}

	public void OnTriggerEnter (Collider col)
	{
		if (!m_alive || !Character.Instance.IsAlive)
			return;

		if (col.tag == "Player") {
			Die ();
		}
	}

	void Die ()
	{
		// m_alive stops a second trigger entry from releasing the bodies again.
		m_alive = false;
		for (int i = 0; i < m_rigidbodies.Length; i++) {
			m_rigidbodies [i].isKinematic = false;
			m_rigidbodies [i].AddForce (Vector3.right * m_destroyForceRight + Vector3.up * m_destroyForceUp, ForceMode.Impulse);
			m_rigidbodies [i].angularVelocity = new Vector3 (0, 0, m_destroyAngularVelocity);
		}

		// The effect and the sound are optional: a prefab or clip left unset skips that step.
		if (m_hitParticle) {
			Vector3 hitParticleSpawnPos = transform.position;
			hitParticleSpawnPos.y += m_hitParticleYOffset;
			Instantiate (m_hitParticle, hitParticleSpawnPos, Quaternion.identity);
		}

		if (m_destroyAudioClip)
			AudioManager.Instance.PlaySFX (m_destroyAudioClip, m_volume, 1f);

		if (m_destroyOnTrigger)
			Destroy (gameObject);
	}
}
