/*
 * Fills one portal entry: it turns a downloaded texture into the entry's sprite, sets the
 * description text and adds link buttons under the button container.
 */
using UnityEngine;
using UnityEngine.UI;

public class ALVORIAGamePortalItem : MonoBehaviour
{
    public Image m_imagePlaceHolder;
    public Text m_description;

    public GameObject m_buttonPrefab;
    public Transform m_buttonContainer;

    public void CreateTexture(Texture2D tex)
    {
        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        m_imagePlaceHolder.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0,0));
    }

    public void SetDescription(string desc)
    {
        m_description.text = desc;
    }

    public void CreateButton(string text, string url)
    {
        var go = Instantiate(m_buttonPrefab);
        go.transform.SetParent(m_buttonContainer);
        go.transform.localScale = Vector3.one;
        go.transform.position = m_buttonContainer.position;

        var portalbutton = go.GetComponent<ALVORIAGamePortalButton>();
        portalbutton.SetTexts(text, url);
    }
}
