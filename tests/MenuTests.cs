/*
 * Exercises the menu panels by seeding PlayerPrefs keys, launching the first endless scene and
 * clicking named UI objects. It then reads back text, visibility, saved data and the logged
 * output. Level selection is checked against the seeded totals and locks. The unlock popup and the
 * no-ads dialog are checked against a store that reports the purchase as not paid, until
 * StandInStore.ApproveForTest approves the no-ads key. The settings test checks the same kind of
 * timed failure for the restore button. The 0.5 s and 2.1 s waits bracket each failure message, so
 * both its appearance and its removal are observed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LevelSelectionShowsTotalsLocksAndLoadsTheModes()
	{
		// The seeded endless bests 30 + 25 give 55 trophies, and one star on each of levels 1 and
		// 4 gives 2. Skulls count only the highest tier per level: Hard on level 1 is 1 and Insane
		// on level 4 is 3, giving 4.
		PlayerPrefs.SetInt("Level001Endless", 30);
		PlayerPrefs.SetInt("Level002Endless", 25);
		PlayerPrefs.SetInt("Level001StarCount", 1);
		PlayerPrefsX.SetBool("Level001HardModeCompleted", true);
		PlayerPrefs.SetInt("Level004StarCount", 1);
		foreach (var tier in new[] { "Hard", "VeryHard", "Insane" }) PlayerPrefsX.SetBool("Level004" + tier + "ModeCompleted", true);
		Launch("Level001Endless");
		Host.Click("Levels");
		Assert.Equal("55", TextOf("Trophies"));
		Assert.Equal("2", TextOf("Stars"));
		Assert.Equal("4", TextOf("Skulls"));
		Assert.True(Shown("Level002Infinite"));
		Assert.False(Shown("Level003Infinite"));
		Assert.True(Shown("Level003Unlock"));
		Assert.Equal("30", Object.FindObjectsOfType<LevelButton>().First(b => b.m_scene == "Level001").m_infiniteScoreText.text);
		// Level 1 has only Hard seeded as complete, so its button names the next tier, V. HARD.
		Assert.Equal("V. HARD", Object.FindObjectsOfType<LevelButton>().First(b => b.m_scene == "Level001").m_hardText.text);
		var first = Object.FindObjectsOfType<LevelButton>().First(b => b.m_scene == "Level001");
		Assert.Equal(new[] { true, false, false }, first.m_stars.Select(s => s.m_star.activeSelf));
		Assert.Equal(new[] { true, false, false }, first.m_skulls.Select(s => s.m_star.activeSelf));
		// Level 1's skull row shows the first skull filled, the second visible but empty and the
		// third hidden.
		Assert.Equal(new[] { true, true, false }, first.m_skulls.Select(s => s.gameObject.activeSelf));
		var fourth = Object.FindObjectsOfType<LevelButton>().First(b => b.m_scene == "Level004");
		Assert.All(fourth.m_skulls, s => Assert.True(s.m_star.activeSelf));
		// With every tier complete, level 4 keeps showing INSANE rather than a further tier.
		Assert.Equal("INSANE", fourth.m_hardText.text);

		// Level 2 has no stars or tiers seeded, so its Hard button only plays the denied sound and
		// the scene stays loaded.
		Host.Click("Level002Hard");
		Assert.Contains("sound: denied", Output);
		Assert.Equal("Level001Endless", Engine.ActiveScene);
		Host.Click("Level002Stars");
		Until(() => Engine.ActiveScene == "Level002", 2);
		Assert.Equal("Stars", SaveData.GetPreviouslyLoadedLevelData().LevelMode);
		Assert.Equal("On The Roof", SaveData.GetPreviouslyLoadedLevelData().Name);

		// Each load is given 0.3 s to settle before the level panel is opened again.
		Host.Wait(0.3f);
		Host.Click("Levels");
		// Hard is already complete for level 1, so this button loads VeryHard.
		Host.Click("Level001Hard");
		Until(() => GameManager.Instance != null && SaveData.GetPreviouslyLoadedLevelData().LevelMode == "VeryHard" && Engine.ActiveScene == "Level001", 2);
		Host.Wait(0.3f);
		Host.Click("Levels");
		Host.Click("Level002Infinite");
		Until(() => Engine.ActiveScene == "Level002Endless", 2);
		Assert.Equal("INFINITE: On The Roof", SaveData.GetPreviouslyLoadedLevelData().Name);
	}

	[Fact]
	public void AVideoUnlocksALevelAndAPurchaseFromThePopupFailsAsUnpaid()
	{
		Launch("Level001Endless");
		Host.Click("Levels");
		Host.Click("Level003Unlock");
		Assert.True(Shown("UnlockLevelPopup"));
		Assert.Equal("$1.99", TextOf("Price"));
		Host.Click("UnlockBuy");
		// The unlock popup buys the same product as the no-ads dialog, so the failure line names
		// IAPManager.noAdsKey.
		Assert.Contains("store: purchase of " + IAPManager.noAdsKey + " not paid", Output);
		Host.Wait(0.5f);
		Assert.True(Shown("PurchaseFailed"));
		// The failure message shows within the first 0.5 s, and the popup is gone after a further
		// 2.1 s, with no-ads still unset.
		Host.Wait(2.1f);
		Assert.False(Shown("UnlockLevelPopup"));
		Assert.False(SaveData.GetNoAds());

		Host.Click("Level003Unlock");
		// A rewarded video unlocks level 3 after about a second, closes the popup and reveals its
		// infinite button.
		Host.Click("Video");
		Assert.Contains("ads: showing rewardedVideo", Output);
		Host.Wait(1);
		Assert.True(SaveData.IsLevelUnlockedViaVideo("Level003"));
		Assert.False(Shown("UnlockLevelPopup"));
		Assert.True(Shown("Level003Infinite"));
	}

	[Fact]
	public void NoAdsDialogShowsThePriceFailsUnpaidAndAnApprovedPurchaseRemovesAds()
	{
		Launch("Level001Endless");
		Host.Click("NoAds");
		Assert.Equal("$1.99", Object.FindObjectOfType<IAPDialog>().m_priceText.text);
		Host.Click("Buy");
		Assert.True(Shown("Purchasing"));
		Host.Wait(0.5f);
		Assert.True(Shown("PurchaseFailed"));
		Assert.False(Shown("Purchasing"));
		Host.Wait(2.1f);
		Assert.False(Object.FindObjectOfType<IAPDialog>().m_content.activeSelf);
		Assert.False(SaveData.GetNoAds());

		Host.Click("NoAds");
		// The approval completes at once, so the purchased content, the saved flag and the hidden
		// NoAds button are checked without a wait.
		StandInStore.ApproveForTest(IAPManager.noAdsKey);
		Assert.True(Object.FindObjectOfType<IAPDialog>().m_purchasedContent.activeSelf);
		Assert.True(SaveData.GetNoAds());
		Assert.False(Shown("NoAds"));
		Host.Wait(2.1f);
		Host.Click("Levels");
		// Once no-ads is bought, level 5's infinite button is shown without any seeded progress.
		Assert.True(Shown("Level005Infinite"));
		// A new AdManager must log no video once no-ads is saved.
		new GameObject("ads").AddComponent<AdManager>().ShowAd();
		Assert.DoesNotContain("ads: showing video", Output);
	}

	[Fact]
	public void SettingsRestoreShowsProgressThenTheResultThenTheButtons()
	{
		Launch("Level001Endless");
		Host.Click("Settings");
		Assert.True(Shown("RestorePurchases"));
		Host.Click("RestorePurchases");
		Assert.True(Shown("Restoring"));
		Host.Wait(0.5f);
		Assert.True(Shown("RestoreFailed"));
		Assert.False(Shown("Restoring"));
		// The restore button is hidden while restoring and while the failure shows, returns after
		// 2.1 s, and closing settings hides it again.
		Assert.False(Shown("RestorePurchases"));
		Host.Wait(2.1f);
		Assert.True(Shown("RestorePurchases"));
		Assert.False(Shown("RestoreFailed"));
		Host.Click("SettingsClose");
		Assert.False(Shown("RestorePurchases"));
	}
}
