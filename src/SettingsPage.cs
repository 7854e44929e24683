/*
 * Manages the settings panel and its restore-purchases flow. RestorePurchases asks IAPManager to
 * restore and shows a waiting panel; the restored or failed event, received only while this
 * component is enabled, then shows a result panel. After 2 seconds AfterRestore calls Open, which
 * resets the panels to the button view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SettingsPage : MonoBehaviour 
{
	public GameObject m_content;
	public GameObject m_buttonsContent;
	public GameObject m_restoreContent;
	public GameObject m_restoredContent;
	public GameObject m_restoreFailedContent;

	Coroutine m_restoreRoutine;

	void OnEnable()
	{
		IAPManager.OnRestoredPurchases += OnRestoredPurchases;
		IAPManager.OnRestoredFailed += OnRestoredFailed;
	}

	void OnDisable()
	{
		IAPManager.OnRestoredPurchases -= OnRestoredPurchases;
		IAPManager.OnRestoredFailed -= OnRestoredFailed;
	}

	public void Open()
	{
		m_buttonsContent.SetActive (true);
		m_restoreContent.SetActive (false);
		m_restoredContent.SetActive (false);
		m_restoreFailedContent.SetActive (false);
		m_content.SetActive (true);

		IngameUIManager.Instance.BackButtonAction = Close;
	}

	public void Close()
	{
		// Stopping the pending routine keeps AfterRestore from calling Open and reactivating the
		// panel after it has been closed.
		if (m_restoreRoutine != null)
			StopCoroutine (m_restoreRoutine);

		m_content.SetActive (false);

		IngameUIManager.Instance.SetDefaultBackButtonAction ();
	}

	public void RestorePurchases()
	{
		IAPManager.Instance.RestorePurchases ();

		m_buttonsContent.SetActive (false);

		m_restoreContent.SetActive (true);
	}

	void OnRestoredPurchases()
	{
		m_restoreContent.SetActive (false);
		m_restoredContent.SetActive (true);

		m_restoreRoutine = StartCoroutine (AfterRestore ());
	}

	void OnRestoredFailed()
	{
		m_restoreContent.SetActive (false);
		m_restoreFailedContent.SetActive (true);

		m_restoreRoutine = StartCoroutine (AfterRestore ());
	}

	IEnumerator AfterRestore()
	{
		yield return new WaitForSeconds (2);

		Open ();
	}



}
