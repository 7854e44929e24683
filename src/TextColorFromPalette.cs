/*
 * Colours the sibling Text from PaletteController's current palette, choosing the text, OK,
 * perfect or ground colour by m_type. This happens once on Start and again whenever the palette
 * changes while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColorFromPalette : MonoBehaviour
{
	public enum Type{Text,OK,Perfect,Ground}
	public Type m_type;

	Text m_text;

	void Start()
	{
		ChangeColors ();
	}

	void OnEnable()
	{
		PaletteController.OnPaletteChanged += ChangeColors;
	}

	void OnDisable()
	{
		PaletteController.OnPaletteChanged -= ChangeColors;
	}

	void ChangeColors()
	{
		// The Text is looked up on every call; if it is missing, the colour is left unchanged.
		m_text = GetComponent<Text> ();

		if (!m_text)
			return;

		if (m_type == Type.Text)
		{
			m_text.color = PaletteController.Instance.m_currentPalette.TextColor;			
		}

		else if (m_type == Type.OK)
		{
			m_text.color = PaletteController.Instance.m_currentPalette.CollectibleOKColor;			
		}

		else if (m_type == Type.Perfect)
		{
			m_text.color = PaletteController.Instance.m_currentPalette.CollectiblePerfectColor;			
		}

		else if (m_type == Type.Ground)
		{
			m_text.color = PaletteController.Instance.m_currentPalette.GroundColor;			
		}
	}
}
