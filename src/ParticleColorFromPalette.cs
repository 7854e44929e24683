/*
 * Sets this object's particle start colour to the current palette's ground colour, on Start and
 * whenever OnPaletteChanged fires while enabled.
 */
using UnityEngine;

public class ParticleColorFromPalette : MonoBehaviour
{
    private ParticleSystem m_ps;
    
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
        // Looked up on each call; objects without a ParticleSystem simply return.
        m_ps = GetComponent<ParticleSystem>();
        
        if (!m_ps)
            return;
        
        var main = m_ps.main;
        main.startColor = PaletteController.Instance.m_currentPalette.GroundColor;
    }
}
