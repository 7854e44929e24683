/*
 * Paints the attached Image with the current palette's ground color at start, and again whenever
 * the palette changes while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageColorFromPalette : MonoBehaviour {

    Image m_image;

	void Start () {
        ChangeColors();
	}

    private void OnEnable()
    {
        PaletteController.OnPaletteChanged += ChangeColors;
    }

    private void OnDisable()
    {
        PaletteController.OnPaletteChanged -= ChangeColors;
    }

    private void ChangeColors()
    {
        m_image = GetComponent<Image>();

        // Objects without an Image are left alone.
        if(!m_image) {
            return;
        }

        m_image.color = PaletteController.Instance.m_currentPalette.GroundColor;
    }
}
