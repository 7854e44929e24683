using UnityEngine;

public class KeepPosition : MonoBehaviour
{
	public Transform m_target;

	Vector3 m_offset;

	void Start ()
	{
		// The stored value is the sum of the two positions, not their difference.
		m_offset = (m_target.position + transform.position);
	}

	void Update ()
	{
		Vector3 newPos = m_target.position;
		newPos.x = m_target.position.x + m_offset.x;
		// Only x follows the target; y and z stay at the stored values.
		newPos.y = m_offset.y;
		newPos.z = m_offset.z;
		transform.position = newPos;
	}
}
