/*
 * Plays the gravel particle burst whenever an animation event calls Step.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour{

    public ParticleSystem m_gravelParticle;

    public void Step()
    {
        m_gravelParticle.Play();
    }

}
