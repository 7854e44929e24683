/*
 * Pulses a Text's alpha forever between its starting colour and the same colour at alpha 0.25.
 * Each half of the pulse lasts m_fadeTime seconds, so with 2 a full cycle takes about 4.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextFadeInOut : MonoBehaviour
{
	public float m_fadeTime;

	Text m_text;
	Color m_startColor;
	Color m_endColor;

	void Start()
	{
		m_text = GetComponent<Text> ();
		m_startColor = m_text.color;
		Color c = m_startColor;
		c.a = 0.25f;
		m_endColor = c;

		StartCoroutine (FadeLoop());
	}

	IEnumerator FadeLoop()
	{
		float timer = 0;

		while (true)
		{
			timer = 0;

			while (timer < 1)
			{
				m_text.color = Color.Lerp (m_startColor, m_endColor, timer);

				timer += Time.deltaTime / m_fadeTime;
				yield return null;
			}

			timer = 0;

			while (timer < 1)
			{
				m_text.color = Color.Lerp (m_endColor, m_startColor, timer);

				timer += Time.deltaTime / m_fadeTime;
				yield return null;
			}
		}
	}
}
