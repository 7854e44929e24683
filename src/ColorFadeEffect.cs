/*
 * Drives one shared color across sprites, UI images and texts, lerping from a start color to an
 * end color over a set time. The coroutine only updates the stored color, and Update writes it to
 * every target each frame. With ping-pong enabled the sequence fades back and restarts itself,
 * looping until the component is disabled or restarted.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[DisallowMultipleComponent]
public class ColorFadeEffect : MonoBehaviour{

    [Header("Objects to fade:")]
    public SpriteRenderer[] m_sprites;
    public Image[] m_images;
    public Text[] m_texts;
    Color m_color;

    [Header("Colors:")]
    public Color m_startColor = Color.red;
    public Color m_endColor = Color.yellow;

    [Header("Properties:")]
    public float m_fadeTime = 1f;

    [Space(20)]
    public bool m_pingPong;
    public bool m_startOnEnable;
	
    void OnEnable()
    {
        // Resetting here makes every enable show the start color, even if an earlier sequence
        // stopped midway.
        m_color = m_startColor;
        SetColors();

        if (m_startOnEnable) {
            StartSequence();
        }
    }

    public void StartSequence()
    {
        // Stops any running fade so a restart never leaves two sequences writing the color.
        StopAllCoroutines();
        StartCoroutine(ColorChangeSequence());
    }

	void Update () {
        SetColors();
	}

    void SetColors()
    {
        for(int i=0; i<m_sprites.Length; i++)
        {
            m_sprites[i].color = m_color;
        }

        for(int i=0; i<m_images.Length; i++)
        {
            m_images[i].color = m_color;
        }

        for(int i=0; i<m_texts.Length; i++)
        {
            m_texts[i].color = m_color;
        }
    }

    IEnumerator ColorChangeSequence()
    {
        float time = 0f;

        while (time < 1f)
        {
            m_color = Color.Lerp(m_startColor, m_endColor, time);
            // time advances by scaled frame time over m_fadeTime: with m_fadeTime 2 at 60 fps each
            // frame adds about 0.0083, so one direction takes about 120 frames.
            time += Time.deltaTime/m_fadeTime;
            yield return null;
        }
    
        if(m_pingPong)
        {
            time = 0f;

            while (time < 1f)
            {
                m_color = Color.Lerp(m_endColor, m_startColor, time);
                time += Time.deltaTime/m_fadeTime;
                yield return null;
            }

            // StartSequence stops this coroutine and begins a fresh cycle from the start color.
            StartSequence();
        }
    }
}
