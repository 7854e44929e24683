/*
 * Defines colour sets and applies one to the scene. ChangePalette picks a random Palette, or the
 * forced index. It tints every SpriteRenderer under the ground, parallax and sun parents and sets
 * the camera's sky colour. It then recolours the character and raises OnPaletteChanged, so
 * listeners can read m_currentPalette. Start applies a palette before duplicating the looping
 * layers, and the P key picks a new one at runtime.
 */
using System;
using UnityEngine;

[Serializable]
public class Palette
{
    public Color ForegroundColor;
    public Color GroundColor;
    public Color Parallax1Color;
    public Color Parallax2Color;
    public Color Parallax3Color;
    public Color SkyColor;
    public Color SunColor;
    public Color TextColor;
    public Color CollectibleOKColor;
    public Color CollectiblePerfectColor;
}

public class PaletteController : SingletonBehaviour<PaletteController>
{
    /// <summary>
    /// Static event raised after m_currentPalette is assigned. Subscribers read
    /// Instance.m_currentPalette, so the assignment must come first.
    /// </summary>
    public static Action OnPaletteChanged;
    
    public Transform m_groundParent;
    public Transform m_parallax1Parent;
    public Transform m_parallax2Parent;
    public Transform m_parallax3Parent;
    public Transform m_sunParent;
    
    public bool m_forceUsePalette;
    public int m_forcedPaletteIndex;

    public Palette m_currentPalette { get; set; }

    [SerializeField] public Palette[] m_palettes;

    public LoopingObject[] m_loopingObjects;

    private void Start()
    {
        ChangePalette();
        // Runs after ChangePalette, so any looping layer under the tinted parents is cloned with
        // its new colour.
        DuplicateParallaxLayers();
    }
    
    public void ChangePalette()
    {
        var ground = m_groundParent.GetComponentsInChildren<SpriteRenderer>();
        var parallax1 = m_parallax1Parent.GetComponentsInChildren<SpriteRenderer>();
        var parallax2 = m_parallax2Parent.GetComponentsInChildren<SpriteRenderer>();
        var parallax3 = m_parallax3Parent.GetComponentsInChildren<SpriteRenderer>();
        var sun = m_sunParent.GetComponentsInChildren<SpriteRenderer>();
        
        // Int Random.Range excludes the maximum, giving 0 to Length-1; m_palettes must be
        // non-empty.
        var p = UnityEngine.Random.Range(0, m_palettes.Length);
        m_currentPalette = m_palettes[p];

        // The random pick is still made, then replaced when forcing; m_forcedPaletteIndex must lie
        // within the array.
        if (m_forceUsePalette)
            m_currentPalette = m_palettes[m_forcedPaletteIndex];
        
        ChangeColorForSpriteArray(ground, m_currentPalette.GroundColor);
        ChangeColorForSpriteArray(parallax1, m_currentPalette.Parallax1Color);
        ChangeColorForSpriteArray(parallax2, m_currentPalette.Parallax2Color);
        ChangeColorForSpriteArray(parallax3, m_currentPalette.Parallax3Color);
        ChangeColorForSpriteArray(sun, m_currentPalette.SunColor);
        
        Camera.main.backgroundColor = m_currentPalette.SkyColor;

        // The character takes the ground colour, the same one the palette listeners apply.
        Character.Instance.ReColor(m_currentPalette.GroundColor);
        
        if (OnPaletteChanged != null)
            OnPaletteChanged();
    }

    private void DuplicateParallaxLayers()
    {
        for (int i = 0; i < m_loopingObjects.Length; i++)
        {
            m_loopingObjects[i].Duplicate();
        }
    }

    private void ChangeColorForSpriteArray(SpriteRenderer[] sprites, Color color)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].color = color;
        }    
    }
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            ChangePalette();
        }
    }
}
