/*
 * Gives the object a random playback speed, using its Animator if present or otherwise every
 * Animation state.
 */
using UnityEngine;

[RequireComponent (typeof (Animation))]
[DisallowMultipleComponent]
public class VariateAnimationSpeed : MonoBehaviour {

	public float m_baseSpeed;
	public float m_variation;

	void Start () {
		// The float Random.Range includes both ends, so a base of 1 with a variation of 0.2 gives
		// 0.8 to 1.2.
		float randSpeed = UnityEngine.Random.Range (m_baseSpeed-m_variation, m_baseSpeed + m_variation);
		if (gameObject.GetComponent<Animator> () != null) {
			Animator animtr = gameObject.GetComponent<Animator> ();
			animtr.speed = randSpeed;
		} else if (gameObject.GetComponent<Animation> () != null) {
			Animation animtn = gameObject.GetComponent<Animation> ();

			foreach (AnimationState a in animtn) {
				a.speed = randSpeed;
			}
		}
	}
}
