/*
 * Turns character actions into Animation crossfades: every public method goes through
 * PlayAnimation, which fades to the clip by its name, by default over 0.25 seconds.
 */
using UnityEngine;

public class CharAnimController : MonoBehaviour
{
	public Animation m_animator;
	public AnimationClip m_clipIdle;
	public AnimationClip m_clipRun;
	public AnimationClip m_clipAttack;
	public AnimationClip m_clipJump;
	public AnimationClip m_clipAttackAir;
	public AnimationClip m_clipDeath;
	public AnimationClip m_clipFlip;
	public AnimationClip m_clipLand;

	public void Idle ()
	{
		PlayAnimation (m_clipIdle);
	}

	public void Run ()
	{
		PlayAnimation (m_clipRun, 0.15f);
	}

	public void Attack ()
	{
		// Stopping every playing clip first means the crossfade starts with nothing else running.
		m_animator.Stop ();
		PlayAnimation (m_clipAttack, 0.1f);
	}

	public void AirAttack ()
	{
		m_animator.Stop ();
		PlayAnimation (m_clipAttackAir, 0.1f);
	}

	public void Jump ()
	{
		m_animator.Stop ();
		PlayAnimation (m_clipJump, 0.1f);
	}

	public void Flip ()
	{
		m_animator.Stop ();
		PlayAnimation (m_clipFlip);
	}

	public void Land ()
	{
		// A zero fade time switches to the landing clip at once.
		PlayAnimation (m_clipLand, 0);
	}

	public void Die ()
	{
		PlayAnimation (m_clipDeath, 0.1f);
	}

	void PlayAnimation (AnimationClip clip, float fadeTime = 0.25f)
	{
		m_animator.CrossFade (clip.name, fadeTime);
	}
}
