/*
 * Sets this camera's background to the current palette's sky colour once, at Start.
 */
using UnityEngine;

public class SetCameraPaletteColor : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Camera>().backgroundColor = PaletteController.Instance.m_currentPalette.SkyColor;
    }
}
