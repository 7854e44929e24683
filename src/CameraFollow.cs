/*
 * Moves this rig each frame toward the Character singleton's position plus m_offsetActual,
 * smoothing each axis at its own Lerp rate, and can aim it at the character plus a look offset
 * that drops as the character rises. Outside level mode it also starts the rig at a random height
 * and narrows the main camera's field of view as the character climbs. Shake runs one coroutine at
 * a time that jitters only the child camera's local position and returns it to the rest position
 * read in Start, so Start must run before any shake. Update stops changing the camera once the
 * game state is GameOver.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : SingletonBehaviour<CameraFollow>
{
	Transform m_target;
	public Vector3 m_targetOffset;
	Vector3 m_targetOffsetActual;

	public bool m_lookAtTarget = true;
	public float m_smoothX = 5f;
	public float m_smoothY = 1f;

	public bool m_levelCamera = false;

	public Vector3 m_offset;
	Vector3 m_offsetActual;

	float m_defaultFov;

	Camera m_camera;
	Vector3 m_cameraRestPosition;
	Coroutine m_shakeRoutine;

	void Start ()
	{
		m_camera = GetComponentInChildren <Camera> ();
		m_cameraRestPosition = m_camera.transform.localPosition;
		m_target = Character.Instance.transform;

		if (!m_levelCamera) {
			Vector3 camPos = transform.position;
			// Outside level mode the rig starts at a random height between -0.5 and 2, and the y
			// Lerp in Update eases it toward the target from there.
			camPos.y = Random.Range (-0.5f, 2f);
			transform.position = camPos;
		}

		m_defaultFov = Camera.main.fieldOfView;
		m_offsetActual = m_offset;
		m_targetOffsetActual = m_targetOffset;
	}

	void Update ()
	{
		if (GameManager.Instance.State == GameState.GameOver)
			return;

		if (!m_levelCamera)
			Camera.main.fieldOfView = m_defaultFov - (m_target.position.y * 1f);

		// The look point drops by half the target's height: an offset y of 1 with the target at y
		// 2 gives 0.
		m_targetOffsetActual.y = m_targetOffset.y - (m_target.position.y * 0.5f);

		Vector3 pos = transform.position;
		// Each axis closes a fraction of the gap every frame: with m_smoothX at 5 and 0.02 s
		// frames, x covers 10% of the remaining distance, while z always uses rate 3.
		pos.x = Mathf.Lerp (transform.position.x, m_target.position.x + m_offsetActual.x, m_smoothX * Time.deltaTime);
		pos.y = Mathf.Lerp (transform.position.y, m_target.position.y + m_offsetActual.y, m_smoothY * Time.deltaTime);
		pos.z = Mathf.Lerp (transform.position.z, m_target.position.z + m_offsetActual.z, 3f * Time.deltaTime);
		transform.position = pos;

		if (m_lookAtTarget) {
			Vector3 lookTarget = m_target.position + m_targetOffsetActual;
			transform.LookAt (lookTarget);
		}
	}

	/// <summary>
	/// Shake camera.
	/// </summary>
	/// <param name="power">Power.</param>
	/// <param name="damper">Damper.</param>
	/// <param name="time">Time.</param>
	public void Shake (float power, float damper, float time)
	{
		// Stopping the running shake keeps a single coroutine driving the child camera, so two
		// shakes never add their jitter together.
		if (m_shakeRoutine != null)
			StopCoroutine (m_shakeRoutine);
		m_shakeRoutine = StartCoroutine (ShakeCamera (power, damper, time));
	}

	IEnumerator ShakeCamera (float power, float damper, float time)
	{
		float timer = 0f;
		float damp = 1f;

		Vector3 originalCamPos = m_cameraRestPosition;
		while (timer < time) {
			timer += Time.deltaTime / time;

			// damp compounds every frame: a damper of 0.9 gives 0.9, 0.81 and 0.729, so the jitter
			// shrinks geometrically.
			damp *= damper;
			float x = Random.Range (-power, power) * damp;
			float y = Random.Range (-power, power) * damp;
			float z = Random.Range (-power, power) * damp;
			m_camera.transform.localPosition = new Vector3 (m_camera.transform.localPosition.x + x, m_camera.transform.localPosition.y + y, m_camera.transform.localPosition.z + z);
			// timer is also the Lerp fraction, so as it grows it pulls the jittered camera further
			// back toward rest.
			m_camera.transform.localPosition = Vector3.Lerp (m_camera.transform.localPosition, originalCamPos, timer);

			yield return null;
		}

		// Snapping to rest leaves no offset behind after the loop ends.
		m_camera.transform.localPosition = originalCamPos;
	}
}
