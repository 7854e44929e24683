/*
 * Fades a black overlay in over m_fadeTime seconds, loads the scene given to StartLoad, fades the
 * overlay back out and then destroys itself; DontDestroyOnLoad keeps the object alive across the
 * scene change so the fade-out can run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class LoadingScreen : MonoBehaviour
{
	public float m_fadeTime;
	public Image m_image;
	string m_scene;

	void Start()
	{
		DontDestroyOnLoad (gameObject);
	}

	public void StartLoad(string scene)
	{
		m_scene = scene;
		StartCoroutine (ColorChangeSequence ());
	}

	IEnumerator ColorChangeSequence()
	{
		float time = 0;

		while (time < 1)
		{
			float a = Mathf.Lerp (0, 1, time);
			Color c = Color.black;
			c.a = a;
			m_image.color = c;

			time += Time.deltaTime / m_fadeTime;
			yield return null;
		}

		// The fade loop can stop just short of 1, so alpha is set fully opaque before the scene
		// loads.
		Color endColor = Color.black;
		endColor.a = 1;
		m_image.color = endColor;

		SceneHandler.LoadScene (m_scene);

		time = 0;

		while (time < 1)
		{
			float a = Mathf.Lerp (1, 0, time);
			Color c = Color.black;
			c.a = a;
			m_image.color = c;

			time += Time.deltaTime / m_fadeTime;
			yield return null;
		}

		Destroy (gameObject);
	}
}
