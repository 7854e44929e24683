/*
 * A kinematic enemy that, the first time the Player-tagged collider enters its trigger while the
 * character lives, spawns a hit effect one unit up, becomes a physics body knocked away by
 * m_impulse with spin about z, plays a punch and records the kill.
 */
using UnityEngine;

public class EnemyCharacter : MonoBehaviour
{
	public Collider m_collider;

	/// <summary>
	/// The Vector3 initialiser converts to Vector2, which keeps (10, 4).
	/// </summary>
	public Vector2 m_impulse = new Vector3 (10, 4);

	Rigidbody m_rb;
	bool m_alive = true;

	public GameObject m_hitParticle;

	private void Start ()
	{
		m_rb = GetComponent<Rigidbody> ();
		m_rb.isKinematic = true;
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
		Vector3 hitParticleSpawnPos = transform.position;
		hitParticleSpawnPos.y++;
		Instantiate (m_hitParticle, hitParticleSpawnPos, Quaternion.identity);

		m_alive = false;
		m_collider.enabled = false;
		m_rb.isKinematic = false;
		m_rb.AddForce (m_impulse, ForceMode.Impulse);
		m_rb.angularVelocity = new Vector3 (0, 0, 50);

		AudioManager.Instance.PlaySFX (AudioManager.Instance.Clips.punch, 1f, 1f);

		SaveData.SaveEnemyKilledCount ();
	}
}
