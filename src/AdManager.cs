using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the interstitial between games and the rewarded video that unlocks a level. It lives
/// across scenes; once no-ads is bought no interstitial shows.
/// </summary>
public class AdManager : SingletonBehaviour<AdManager>
{
	/// <summary>
	/// Games played between two interstitials; hard modes wait longer, as AdPage does.
	/// </summary>
	public const int GamesBetweenAds = 3;
	public const int HardGamesBetweenAds = 6;

	/// <summary>
	/// Static, so the count survives scene reloads. IngameUIManager.Restart counts it up and resets it
	/// to 1 when an ad shows.
	/// </summary>
	public static int AdCount = 1;

	public static Action OnAdFinished;
	public static Action OnAdFailed;

	void Start()
	{
		DontDestroyOnLoad(this);
	}

	public void ShowAd()
	{
		if (SaveData.GetNoAds())
			return;

		if (Advertisement.IsReady())
			Advertisement.Show("video");
	}

	/// <summary>
	/// The result comes back through OnAdFinished when the video was watched to the end, and
	/// through OnAdFailed when it was not ready, skipped or failed.
	/// </summary>
	public void ShowIncentivizedAd()
	{
		if (!Advertisement.IsReady("rewardedVideo"))
		{
			if (OnAdFailed != null)
				OnAdFailed();
			return;
		}

		Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
	}

	void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			if (OnAdFinished != null)
				OnAdFinished();
		}
		else if (OnAdFailed != null)
		{
			OnAdFailed();
		}
	}
}
