/*
 * Dialog for the no-ads purchase. It shows the price, starts the purchase, switches between the
 * default, purchasing, purchased and failed views, and closes itself two seconds after the store
 * reports a result. Results arrive through static IAPManager events that are subscribed only while
 * the component is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class IAPDialog : MonoBehaviour {

    public GameObject m_content;

    public Text m_priceText;

    public GameObject m_defaultContent;
    public GameObject m_purchasingContent;
    public GameObject m_purchasedContent;
    public GameObject m_purchaseFailedContent;

    Coroutine m_purchaseRoutine;

    private void OnEnable()
    {
        m_priceText.text = IAPManager.Instance.GetProductInfo(IAPManager.noAdsKey).Price.ToString();
        IAPManager.OnIAPSuccess += OnPurchaseSuccess;
        IAPManager.OnIAPFailed += OnPurchaseFailed;
    }

    private void OnDisable()
    {
        // Unsubscribing stops the static events from calling a disabled dialog.
        IAPManager.OnIAPSuccess -= OnPurchaseSuccess;
        IAPManager.OnIAPFailed -= OnPurchaseFailed;
    }

    public void StartPurchase()
    {
        IAPManager.Instance.BuyPremium();

        m_defaultContent.SetActive(false);
        m_purchasingContent.SetActive(true);
    }

    private void OnPurchaseSuccess()
    {
        m_purchasingContent.SetActive(false);
        m_purchasedContent.SetActive(true);

        // Kept so that Close can stop the auto-close if the player closes first.
        m_purchaseRoutine = StartCoroutine(AfterPurchase());
    }

    private void OnPurchaseFailed(string reason)
    {
        m_purchasingContent.SetActive(false);
        m_purchaseFailedContent.SetActive(true);

        m_purchaseRoutine = StartCoroutine(AfterPurchase());
    }

    public void Open()
    {
        m_content.SetActive(true);
        // Resets every view so a reopened dialog starts from the default view.
        m_defaultContent.SetActive(true);
        m_purchasedContent.SetActive(false);
        m_purchasingContent.SetActive(false);
        m_purchaseFailedContent.SetActive(false);
        IngameUIManager.Instance.BackButtonAction = Close;
    }

    public void Close()
    {
        // Null until the first purchase result arrives.
        if (m_purchaseRoutine != null)
        {
            StopCoroutine(m_purchaseRoutine);
        }

        m_content.SetActive(false);
        IngameUIManager.Instance.SetDefaultBackButtonAction();
    }

    IEnumerator AfterPurchase()
    {
        yield return new WaitForSeconds(2f);
        Close();
    }
}
