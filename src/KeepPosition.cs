using UnityEngine;

public class KeepPosition : MonoBehaviour
{
	public Transform m_target;

	Vector3 m_offset;

	void Start ()
	{
		// x keeps its distance to the target; y and z keep the follower's own start position.
		m_offset = transform.position - new Vector3(m_target.position.x, 0, 0);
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
