/*
 * Downloads a JSON portal config and fills a list with one entry for each other game that is shown
 * on the current platform. Initialize shows the panel, routes the back button to Close and starts
 * the Open coroutine. Close restores the default back action and the main buttons. After the
 * download ends, Open hides the loading indicator and the main buttons, then builds the entries,
 * waiting for each entry's image before setting its description and buttons.
 */
using Pathfinding.Serialization.JsonFx;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ALVORIAGamePortalInitializer : MonoBehaviour
{
    /// <summary>
    /// Holds one button's label, a default URL and a URL used on Android.
    /// </summary>
    public class Link
    {
        public string url;
        public string urlAndroid;
        public string text;
    }

    public class ItemData
    {
        public string name;
        public string imageURL;
        public string description;
        /// <summary>
        /// These flags are compared with the literal string "true" and are not parsed as booleans.
        /// </summary>
        public string showOnAndroid;
        public string showOnIOS;
        public Link[] buttons;
    }

    public class WWWData
    {
        public ItemData[] portalItems;
    }

    public GameObject m_content;

    public string m_currentGameName;
    /// <summary>
    /// Set once the entries are built, so reopening the panel does not create them again.
    /// </summary>
    bool m_loaded = false;

    public GameObject m_itemPrefab;
    public Transform m_contentParent;

    public GameObject m_loading;

    private WWWData m_data;

    public void Initialize()
    {
        m_content.SetActive(true);
        IngameUIManager.Instance.BackButtonAction = this.Close;
        StartCoroutine(Open());
    }

    public void Close()
    {
        IngameUIManager.Instance.SetDefaultBackButtonAction();
        IngameUIManager.Instance.m_mainScreen.ShowMainButtons();
        m_content.SetActive(false);
    }

    /// <summary>
    /// The config is downloaded on every open, but items are built only on the first one whose
    /// download succeeds.
    /// </summary>
    private IEnumerator Open()
    {
        m_loading.SetActive(true);
        WWW www = new WWW("https://games.example/portal/portal_cfg.json");
        yield return www;

        m_loading.SetActive(false);
        IngameUIManager.Instance.m_mainScreen.HideMainButtons(false);

        if (m_loaded || !string.IsNullOrEmpty(www.error))
            yield break;
        m_loaded = true;

        m_data = JsonReader.Deserialize<WWWData>(www.text);

        foreach (ItemData item in m_data.portalItems)
        {
            // Skips the config entry whose name matches the game this portal is running in.
            if (item.name != m_currentGameName)
            {
                if ((item.showOnAndroid == "true" && Application.platform == RuntimePlatform.Android) ||
                    (item.showOnIOS == "true" && Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor))
                {
                    var go = Instantiate(m_itemPrefab);
                    go.transform.SetParent(m_contentParent);
                    go.transform.localScale = Vector3.one;
                    go.transform.position = m_contentParent.position;

                    var gpitem = go.GetComponent<ALVORIAGamePortalItem>();
                    var imagewww = new WWW(item.imageURL);
                    // Images load one at a time, so each entry is finished before the next is
                    // instantiated.
                    yield return imagewww;

                    gpitem.CreateTexture(imagewww.texture);

                    gpitem.SetDescription(item.description);

                    foreach (Link link in item.buttons)
                    {
                        var text = link.text;
                        var url = link.url;

                        // On Android, urlAndroid replaces url for every button.
                        if (Application.platform == RuntimePlatform.Android)
                            url = link.urlAndroid;

                        gpitem.CreateButton(text, url);
                    }
                }
            }
        }
    }
}
