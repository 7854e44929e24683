/*
 * Fades the attached Image in from fully transparent to the color it started with.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeIn : MonoBehaviour {
    Image m_image;

	IEnumerator Start () {
        float timer = 0f;

        m_image = GetComponent<Image>();

        Color endColor = m_image.color;

        Color startColor = m_image.color;
        startColor.a = 0f;
        
        while (timer < 1f)
        {
            m_image.color = Color.Lerp(startColor, endColor, timer);
            // The step is fixed per frame, so the fade takes about 100 frames whatever the frame
            // rate.
            timer += 0.01f;
            yield return null;
        }
	}
}
