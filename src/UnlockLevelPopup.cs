/*
 * Runs the locked-level popup, where the player can watch a rewarded ad or buy the no-ads product.
 * It swaps between default, purchasing, success and failure panels as IAPManager and AdManager
 * events arrive while it is enabled. A finished ad unlocks the scene set by SetSceneToHandle;
 * purchase results and ad failures show a panel for 2 seconds before Close hands control back to
 * the parent LevelSelection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UnlockLevelPopup : MonoBehaviour
{
	public GameObject m_content;
	public Text m_priceText;

	public GameObject m_defaultContent;
	public GameObject m_purchasingContent;
	public GameObject m_purchasedContent;
	public GameObject m_purchaseFailedContent;
	public GameObject m_adFailedContent;

	Coroutine m_purchaseRoutine;
	string m_sceneToHandle;

	void OnEnable()
	{		
		// The price label is read from the noAdsKey product each time the popup is enabled.
		m_priceText.text = IAPManager.Instance.GetProductInfo (IAPManager.noAdsKey).Price.ToString();
		
		IAPManager.OnIAPSuccess	+= OnPurchaseSuccess;
		IAPManager.OnIAPFailed	+= OnPurchaseFailed;

		AdManager.OnAdFinished += UnlockLevel;
		AdManager.OnAdFailed += AdShowFailed;
	}

	void OnDisable()
	{
		IAPManager.OnIAPSuccess	-= OnPurchaseSuccess;
		IAPManager.OnIAPFailed	-= OnPurchaseFailed;

		AdManager.OnAdFinished -= UnlockLevel;
		AdManager.OnAdFailed -= AdShowFailed;
	}

	public void StartVideo()
	{
		AdManager.Instance.ShowIncentivizedAd ();
	}

	public void SetSceneToHandle(string scene)
	{
		m_sceneToHandle = scene;
	}

	/// <summary>
	/// If SetSceneToHandle was never called, m_sceneToHandle is still null when it is passed to
	/// SaveData.UnlockLevel.
	/// </summary>
	void UnlockLevel()
	{
		SaveData.UnlockLevel (m_sceneToHandle);

		LevelSelection levSelect = GetComponentInParent<LevelSelection> ();
		levSelect.CloseUnlockDialog ();
	}

	void AdShowFailed()
	{
		m_defaultContent.SetActive (false);
		m_purchasingContent.SetActive (false);
		m_adFailedContent.SetActive (true);

		m_purchaseRoutine = StartCoroutine (Aftermath ());
	}

	public void StartPurchase()
	{
		IAPManager.Instance.BuyPremium ();

		m_defaultContent.SetActive (false);
		m_purchasingContent.SetActive (true);
	}

	void OnPurchaseSuccess()
	{
		m_purchasingContent.SetActive (false);
		m_purchasedContent.SetActive (true);

		m_purchaseRoutine = StartCoroutine (Aftermath ());
	}

	void OnPurchaseFailed(string reason)
	{
		m_purchasingContent.SetActive (false);
		m_purchaseFailedContent.SetActive (true);

		m_purchaseRoutine = StartCoroutine (Aftermath ());
	}

	public void Open()
	{
		m_content.SetActive (true);

		m_defaultContent.SetActive (true);
		m_purchasedContent.SetActive (false);
		m_purchasingContent.SetActive (false);
		m_purchaseFailedContent.SetActive (false);
		m_adFailedContent.SetActive (false);

		IngameUIManager.Instance.BackButtonAction = Close;
	}

	/// <summary>
	/// Close does not hide m_content itself; it stops any pending aftermath timer and leaves
	/// closing the dialog to LevelSelection.
	/// </summary>
	public void Close()
	{
		if (m_purchaseRoutine != null)
			StopCoroutine (m_purchaseRoutine);

		LevelSelection levSelect = GetComponentInParent<LevelSelection> ();
		levSelect.CloseUnlockDialog ();
	}

	IEnumerator Aftermath()
	{
		yield return new WaitForSeconds (2);
		Close ();		
	}

}
