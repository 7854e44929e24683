/*
 * Drives the player's rigidbody: StartRunning restores the force that Awake set aside, and
 * FixedUpdate then pushes the body right while it is grounded and caps its x speed at m_maxSpeed.
 * ApplyAction, which collectibles call, plays the matching animation, sets the velocity outright
 * and marks the body airborne. A GroundCheck coroutine then waits for OnCollisionEnter to ground
 * it again before it plays the landing and returns to running. Die stops that coroutine, destroys
 * the scarf hinge joints, slows the body and plays the death effects, and falling below y -10 ends
 * the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Character : SingletonBehaviour<Character>
{
	public enum Action
	{
		Jump,
		Attack,
		AirAttack,
		Flip}

	;

	public float m_force;
	public float m_maxSpeed;

	float m_currentForce;

	public bool IsAlive { get; private set; }
	public bool IsGrounded { get; private set; }

	public SpriteRenderer[] m_spritesToColor;
	List<Material> m_materialsToColor = new List<Material> ();

	CharAnimController m_charAnimController;
	public CharacterEyes m_eyes;

	public HingeJoint[] m_scarfRoots;

	Rigidbody m_rb;
	Coroutine m_actionRoutine;
	Coroutine m_groundCheckRoutine;

	bool m_actionApplied;

	float m_groundingCooldown;

	public override void Awake ()
	{
		base.Awake ();

		m_rb = GetComponent <Rigidbody> ();
		IsAlive = true;

		// The inspector force is moved to m_currentForce and zeroed, so the character stands still
		// until StartRunning.
		m_currentForce = m_force;
		m_force = 0f;

		m_charAnimController = GetComponentInChildren<CharAnimController> ();
		m_charAnimController.Idle ();
	}

	public void StartRunning ()
	{
		m_charAnimController.Run ();
		m_force = m_currentForce;
	}

	private void FixedUpdate ()
	{
		if (!IsAlive)
			return;

		m_groundingCooldown -= Time.fixedDeltaTime;

		if (IsGrounded && GameManager.Instance.State != GameState.GameOver && !m_actionApplied) {
			m_rb.AddForce (Vector3.right * this.m_force * Time.deltaTime);
			// Example: with a max of 8 and velocity.x of 9, a velocity change of -1 leaves exactly
			// 8.
			if (m_rb.velocity.x > m_maxSpeed && IsAlive)
				m_rb.AddForce (new Vector3 (m_maxSpeed - m_rb.velocity.x, 0, 0), ForceMode.VelocityChange);
		}

		if (transform.position.y < -10) {
			GameManager.Instance.GameOver (true);
		}
	}

	public void FinishLevel ()
	{
		m_force = 0;
		m_rb.drag = 0.5f;
	}

	public void ReColor (Color c)
	{
		for (int i = 0, length = m_spritesToColor.Length; i < length; i++)
			m_spritesToColor [i].color = c;

		SkinnedMeshRenderer[] meshes = GetComponentsInChildren<SkinnedMeshRenderer> ();
		for (int i = 0, length = meshes.Length; i < length; i++) {
			m_materialsToColor.Add (meshes [i].material);
		}

		for (int i = 0, length = m_materialsToColor.Count; i < length; i++) {
			m_materialsToColor [i].color = c;
		}
	}

	public void Die ()
	{
		if (!IsAlive)
			return;

		if (m_groundCheckRoutine != null)
			StopCoroutine (m_groundCheckRoutine);

		Time.timeScale = 1;

		for (int i = 0, length = m_scarfRoots.Length; i < length; i++) {
			Destroy (m_scarfRoots [i]);
		}

		m_eyes.Die ();

		m_force = 0;
		m_rb.drag = 1.5f;
		m_charAnimController.Die ();
		IsAlive = false;

		AudioManager.Instance.PlayDeath ();
		AudioManager.Instance.PlaySFX (AudioManager.Instance.Clips.punch, 1f, 1f);
	}

	public void ApplyAction (Action action, Vector3 force)
	{
		m_actionApplied = true;

		if (action == Action.Jump) {
			m_charAnimController.Jump ();
		} else if (action == Action.Flip) {
			m_charAnimController.Flip ();
		} else if (action == Action.Attack) {
			m_charAnimController.Attack ();
		} else if (action == Action.AirAttack) {
			m_charAnimController.AirAttack ();
		}

		ChangeVelocity (force);
		IsGrounded = false;
		// For 0.05 s OnCollisionEnter ignores contacts, so the body is not grounded again the
		// moment it starts the action.
		m_groundingCooldown = 0.05f;
		if (m_groundCheckRoutine != null)
			StopCoroutine (m_groundCheckRoutine);
		m_groundCheckRoutine = StartCoroutine (GroundCheck ());
	}

	IEnumerator GroundCheck ()
	{
		// Until this delay ends, m_actionApplied keeps FixedUpdate from pushing, even if the body
		// touches ground.
		yield return new WaitForSeconds (0.15f);
		m_actionApplied = false;

		while (!IsGrounded) {
			yield return null;
		}

		if (!IsAlive)
			yield break;

		yield return null;

		m_charAnimController.Land ();
		AudioManager.Instance.PlaySFX (AudioManager.Instance.Clips.land, 1f, 1f);

		yield return new WaitForSeconds (0.4f);

		m_charAnimController.Run ();
	}

	private void OnCollisionEnter (Collision col)
	{
		if (m_groundingCooldown > 0)
			return;
		IsGrounded = true;
	}

	void ChangeVelocity (Vector3 force)
	{
		// Example: a wanted (5, 8, 0) against a current (7, 0, 0) adds (-2, 8, 0), so the new
		// velocity equals the force vector exactly.
		Vector3 velocityAdjust = force - m_rb.velocity;
		m_rb.AddForce (velocityAdjust, ForceMode.VelocityChange);
	}
}
