/*
 * Starts the default clip at a random point in its length, so copies play out of step.
 */
using UnityEngine;

public class AnimationStartTimeOffset : MonoBehaviour {
	Animation m_anim;

	// Use this for initialization
	void Start () {
		m_anim = GetComponent<Animation> ();

		AnimationState state = m_anim [m_anim.clip.name];
		state.time = UnityEngine.Random.Range (0, state.length);
	}
}
