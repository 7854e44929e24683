/*
 * Keeps this sprite tinted with the current palette's ground colour. The colour is applied on
 * Start and on each OnPaletteChanged while enabled, and the subscription is removed on disable.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteColorFromPalette : MonoBehaviour
{
    private SpriteRenderer m_rend;
    
    private void Start()
    {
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
        m_rend = GetComponent<SpriteRenderer>();
        
        if (!m_rend)
            return;
        
        m_rend.color = PaletteController.Instance.m_currentPalette.GroundColor;
    }
}
