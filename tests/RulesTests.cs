/*
 * Holds two fixtures. SaveDataRulesTests calls SaveData directly or seeds PlayerPrefs, and checks
 * which scene key each result lands under, when a new result replaces an old one and how the menu
 * totals are summed. Its SaveData writes go to the level recorded by SavePreviousLevelData, so
 * that call comes first. PlayRulesTests launches scenes to check the pickup zones, the ad cadence
 * in hard modes, the back button on each panel and the portal on an iPhone boot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveDataRulesTests : GameTest
{
	[Fact]
	public void InfiniteBestIsKeptUnderTheEndlessSceneOnlyWhenHigher()
	{
		// The endless scene is recorded, yet the best is read back under Level003, the scene name
		// without its Endless suffix.
		SaveData.SavePreviousLevelData("INFINITE: Junkyard", "Level003Endless", SaveData.SavedLevelData.Mode.Infinite);
		SaveData.SaveInfiniteLevelData(30, LeaderboardID.ID.InfiniteJunkyard);
		// 12 is below the stored 30, so the best stays 30.
		SaveData.SaveInfiniteLevelData(12, LeaderboardID.ID.InfiniteJunkyard);
		Assert.Equal(30, SaveData.GetLevelData("Level003").InfiniteScore);
		Assert.Equal(30, SaveData.GetPreviouslyLoadedLevelData().InfiniteScore);
		Assert.Equal(0, SaveData.GetLevelData("Level002").InfiniteScore);
	}

	[Fact]
	public void StarsAndTiersAreKeptUnderTheLevelScene()
	{
		SaveData.SavePreviousLevelData("Junkyard", "Level003", SaveData.SavedLevelData.Mode.Stars);
		SaveData.SaveStarsLevelData(15, 2);
		// Saving VeryHard sets only that tier; Hard stays false because each tier is stored on its
		// own.
		SaveData.SaveHardLevelData(SaveData.SavedLevelData.Mode.VeryHard);
		var data = SaveData.GetLevelData("Level003");
		Assert.Equal(15, data.StarsScore);
		Assert.Equal(2, data.StarsCount);
		Assert.True(data.VeryHardCompleted);
		Assert.False(data.HardCompleted);
		Assert.Equal(0, SaveData.GetLevelData("Level004").StarsCount);
	}

	[Theory]
	[InlineData("Infinite", "Level001Endless")]
	[InlineData("Stars", "Level001")]
	[InlineData("", "Level001")]
	public void PreviouslyLoadedSceneFallsBackByMode(string mode, string scene)
	{
		PlayerPrefs.SetString("CurrentLevelMode", mode);
		Assert.Equal(scene, SaveData.GetPreviouslyLoadedLevelData().Scene);
	}

	[Fact]
	public void ResourceTotalsCountOnlyTheHighestTierCompleted()
	{
		// 20 + 7 gives 27 trophies and one level's 3 stars gives 3. Skulls take each level's
		// highest tier only: Insane 3 for level 1 (its Hard is ignored), VeryHard 2 for level 2
		// and Hard 1 for level 3, which sum to 6.
		PlayerPrefs.SetInt("Level001Endless", 20);
		PlayerPrefs.SetInt("Level005Endless", 7);
		PlayerPrefs.SetInt("Level002StarCount", 3);
		PlayerPrefsX.SetBool("Level001HardModeCompleted", true);
		PlayerPrefsX.SetBool("Level001InsaneModeCompleted", true);
		PlayerPrefsX.SetBool("Level002VeryHardModeCompleted", true);
		PlayerPrefsX.SetBool("Level003HardModeCompleted", true);
		var r = SaveData.GetResourceData();
		Assert.Equal(27, r.TrophyCount);
		Assert.Equal(3, r.StarCount);
		Assert.Equal(6, r.SkullCount);
	}

	[Fact]
	public void LevelDataGivesStarsFromTheLimitsNeverLowerAndCompletesTiersInOrder()
	{
		Launch("Level004", SaveData.SavedLevelData.Mode.Stars, "Wilderness");
		var data = LevelData.Instance;
		Assert.True(data.StarLimit1 < data.StarLimit2 && data.StarLimit2 < data.StarLimit3);
		StartRun();
		Play(() => GameManager.Instance.Score >= data.StarLimit1);
		// At a score just reaching StarLimit1 this saves one star.
		data.SaveNormalModeStars();
		Assert.Equal(1, SaveData.GetLevelData("Level004").StarsCount);
		SaveData.SaveStarsLevelData(100, 3);
		// With 3 stars already stored, a call at the lower score still leaves 3, so the count
		// never goes down.
		data.SaveNormalModeStars();
		Assert.Equal(3, SaveData.GetLevelData("Level004").StarsCount);

		// Each call completes the next open tier: Hard, then VeryHard, then Insane, and the third
		// call reports the Insane achievement.
		data.SaveHardModeCompleted();
		Assert.True(SaveData.GetLevelData("Level004").HardCompleted);
		Assert.False(SaveData.GetLevelData("Level004").VeryHardCompleted);
		data.SaveHardModeCompleted();
		data.SaveHardModeCompleted();
		Assert.True(SaveData.GetLevelData("Level004").InsaneCompleted);
		Assert.Contains("ACHIEVEMENT_ID_INSANE progress 100", Output);
	}
}

public class PlayRulesTests : GameTest
{
	/// <summary>
	/// This is the uncollected level pickup with the smallest x, found afresh on each access, so it
	/// moves on as pickups are collected.
	/// </summary>
	static LevelCollectible NextLevelPickup
	{
		get { return Object.FindObjectsOfType<LevelCollectible>().Where(c => !c.m_collected).OrderBy(c => c.transform.position.x).First(); }
	}

	[Fact]
	public void LevelPickupZonesComeFromTheirTriggers()
	{
		Launch("Level001", SaveData.SavedLevelData.Mode.Stars);
		StartRun();
		// A tap inside the OK area but outside the perfect area scores one point.
		Until(() => NextLevelPickup.IsInOKArea && !NextLevelPickup.IsInPerfectArea);
		Host.Tap();
		Assert.Equal(1, GameManager.Instance.Score);

		Launch("Level001", SaveData.SavedLevelData.Mode.Stars);
		StartRun();
		// A tap as soon as IsInArea turns true ends the run with the Fail message.
		Until(() => NextLevelPickup.IsInArea);
		Host.Tap();
		Assert.Equal(GameState.GameOver, GameManager.Instance.State);
		Assert.True(Shown("Fail"));

		Launch("Level001", SaveData.SavedLevelData.Mode.Stars);
		StartRun();
		// Without taps the hero passes the pickup; the run ends with TooLate and the hero more
		// than one unit past it.
		Until(() => GameManager.Instance.State == GameState.GameOver, 5);
		Assert.True(Shown("TooLate"));
		Assert.True(HeroX > NextLevelPickup.transform.position.x + 1);
	}

	[Fact]
	public void HardModesWaitLongerForInterstitialsAndTheOwnAd()
	{
		// With AdCount 5 and PlayTimes 13 seeded, the first Insane restart only raises AdCount to
		// 6 and shows the own ad. The second restart shows a video and resets AdCount to 1.
		AdManager.AdCount = 5;
		AdPage.PlayTimes = 13;
		Launch("Level001", SaveData.SavedLevelData.Mode.Insane);
		Assert.False(Shown("OwnGameAd1"));
		LoseRun();
		ClickAndReload("Restart");
		Assert.Equal(6, AdManager.AdCount);
		Assert.True(Shown("OwnGameAd1"));
		LoseRun();
		ClickAndReload("Restart");
		Assert.Equal(1, AdManager.AdCount);
		Assert.Contains("ads: showing video", Output);

		// With no-ads saved, a launch leaves PlayTimes at 20 and the own ad hidden.
		SaveData.SetNoAds();
		AdPage.PlayTimes = 20;
		Launch("Level001Endless");
		Assert.False(Shown("OwnGameAd1"));
		Assert.Equal(20, AdPage.PlayTimes);
	}

	[Fact]
	public void BackClosesEachOpenPanel()
	{
		Launch("Level001Endless");
		foreach (var (open, shown) in new[] { ("Levels", "Level001Infinite"), ("NoAds", "Buy"), ("MoreGames", "CloseALVORIA") })
		{
			Host.Click(open);
			Assert.True(Shown(shown));
			Host.Key(KeyCode.Escape);
			Assert.False(Shown(shown));
			// After each panel closes, the back action must be the exit dialog again, checked by
			// its method name.
			Assert.Equal("OpenExitDialog", IngameUIManager.Instance.BackButtonAction.Method.Name);
		}
	}

	[Fact]
	public void PortalOnIPhoneListsTheIPhoneGamesWithTheirAddresses()
	{
		PlayerPrefsX.SetBool("TutorialPlayed", true);
		// An iPhone boot lists the iOS-only item before the shared one, and its rate button opens
		// a store scheme rather than a web link.
		Boot(RuntimePlatform.IPhonePlayer);
		Until(() => Engine.ActiveScene == "Level001Endless", 3);
		Host.Wait(0.3f);
		Host.Click("MoreGames");
		Until(() => Object.FindObjectsOfType<ALVORIAGamePortalItem>().Length == 2, 5);
		Host.Wait(0.1f);
		Assert.Equal(new[] { "An example item shown on iOS only.", "An example item shown on both platforms." },
			Object.FindObjectsOfType<ALVORIAGamePortalItem>().Select(i => i.m_description.text));
		Host.Click("PortalLink", 1);
		Assert.Contains("open URL: https://store.example/ios/ios-game", Output);
		Host.Click("Rate");
		Assert.Contains("open URL: itms-apps://", Output);
	}
}
