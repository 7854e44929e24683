/*
 * Shows a label and opens its stored URL in the system browser when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ALVORIAGamePortalButton : MonoBehaviour
{
    public Text m_text;
    private string m_url;

    public void SetTexts(string text, string url)
    {
        m_text.text = text;
        m_url = url;
    }

    public void OnClick()
    {
        Application.OpenURL(m_url);
    }
}
