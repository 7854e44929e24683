/*
 * Applies a configured action and force to the character once, on the player's first trigger
 * entry.
 */
using UnityEngine;

public class AutoCollectible : MonoBehaviour {

    public Character.Action m_action;
    public Vector3 m_force;

    bool m_collected;

	void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player" && !m_collected)
        {
            m_collected = true;
            Character.Instance.ApplyAction(m_action, m_force);
        }
    }
}
