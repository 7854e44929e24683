/*
 * Sets the particle start colour once in Start from the current palette's OK or Perfect
 * collectible colour, so a later palette change leaves a running effect as it is.
 */
using UnityEngine;

public class CollectibleParticleEffect : MonoBehaviour
{
	public enum MyColor
	{
		OK,
		Perfect
	}

	public MyColor m_color;

	private ParticleSystem m_ps;

	// Use this for initialization
	void Start ()
	{
		m_ps = GetComponent<ParticleSystem> ();
		var main = m_ps.main;

		if (m_color == MyColor.OK) {
			main.startColor = PaletteController.Instance.m_currentPalette.CollectibleOKColor;
		} else if (m_color == MyColor.Perfect) {
			main.startColor = PaletteController.Instance.m_currentPalette.CollectiblePerfectColor;
		}
	}
}
