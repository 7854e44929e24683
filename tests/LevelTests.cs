/*
 * Drives two level-mode runs through the shared GameTest helpers. Each test launches a scene in a
 * mode, starts the run and plays or waits until game over. It then checks the results saved in
 * SaveData and the post-run screen, and follows that screen's next-tier button into a fresh load
 * of the same scene. Almost every check waits on a UI object or game state with Until first, so
 * the waits must stay in this order for the timed reveals to be caught.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void StarsLevelFinishesAtTheEndNodeAndShowsTheStarsOneByOne()
	{
		Launch("Level001", SaveData.SavedLevelData.Mode.Stars);
		Assert.Equal("STARS: The Escape", TextOf("Mode"));
		Assert.False(Shown("RankName"));
		StartRun();
		Play(() => GameManager.Instance.State == GameState.GameOver, 60);
		// Two frames pass before this check, which expects the camera to be off its zero local
		// position just after game over.
		Host.Frames(2);
		Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);
		Assert.True(Character.Instance.IsAlive);
		Assert.Equal(0.5f, Character.Instance.GetComponent<Rigidbody>().drag);
		Assert.Equal(24, GameManager.Instance.Score);
		Assert.Equal(3, SaveData.GetLevelData("Level001").StarsCount);
		Assert.Equal(24, SaveData.GetLevelData("Level001").StarsScore);
		Until(() => Shown("GameOverLevel"), 2);
		Host.Wait(0.6f);
		// Exactly one star icon is active 0.6 s after the level screen appears, and the others
		// follow within 2 s, so this count depends on the wait above.
		Assert.Equal(1, Object.FindObjectsOfType<LevelStar>().Count(s => s.m_star.activeSelf));
		Until(() => Object.FindObjectsOfType<LevelStar>().All(s => s.m_star.activeSelf), 2);
		// The star with index 3 is the one expected to play its particle once all three are shown.
		Assert.True(Object.FindObjectsOfType<LevelStar>().Single(s => s.m_starIndex == 3).m_particle.isPlaying);
		Until(() => Shown("NextLevel"), 2);
		Assert.Equal("HARD", TextOf("NextLevelText"));
		Host.Click("NextLevel");
		Until(() => Shown("LoadingScreen"), 1);
		// GameManager.Instance can be null while the scene reloads, so it is tested before State
		// is read.
		Until(() => GameManager.Instance != null && Engine.ActiveScene == "Level001" && GameManager.Instance.State == GameState.WaitingStart, 2);
		Assert.Equal("Hard", SaveData.GetPreviouslyLoadedLevelData().LevelMode);
	}

	[Fact]
	public void HardModeRunsFasterAndFinishingBreaksTheSkullAndOffersTheNextTier()
	{
		Launch("Level001", SaveData.SavedLevelData.Mode.Hard);
		Assert.Equal("HARD: The Escape", TextOf("Mode"));
		Assert.True(Shown("HardSign") && Shown("Skull1") && !Shown("Skull2"));
		Assert.False(Shown("Score"));
		Assert.Contains("sound: hardMusic", Output);
		Host.Click("HardSign");
		Host.Click("HardSign");
		// Two clicks on the hard sign must leave exactly one laugh line in the output, and
		// Assert.Single fails on zero or two.
		Assert.Single(Output.Split('\n'), l => l.Contains("sound: laugh"));
		StartRun();
		// This is compared to two decimal places: Hard runs at 1.3, and the Very Hard run below at
		// 1.5.
		Assert.Equal(1.3f, Time.timeScale, 2);
		Play(() => GameManager.Instance.State == GameState.GameOver, 60);
		Assert.True(SaveData.GetLevelData("Level001").HardCompleted);
		Assert.False(SaveData.GetLevelData("Level001").VeryHardCompleted);
		Assert.Contains("achievement ACHIEVEMENT_ID_HARD progress 100", Output);
		var hard = IngameUIManager.Instance.m_gameOverLevelHardScreen;
		Until(() => hard.m_skull.sprite != null, 5);
		Assert.Equal("SkullBroken", hard.m_skull.sprite.name);
		Assert.True(hard.m_breakParticle.isPlaying);
		Until(() => Shown("NextLevelHard"), 5);
		Assert.Contains("sound: skullBreak", Output);
		Assert.Equal("VERY HARD", TextOf("NextLevelText"));
		// Restart stays hidden while the next tier is offered; in the Very Hard run below this
		// reverses.
		Assert.False(Shown("Restart"));
		Host.Click("NextLevelHard");
		Until(() => Engine.ActiveScene == "Level001" && GameManager.Instance != null && GameManager.Instance.State == GameState.WaitingStart, 1);
		Host.Wait(0.2f);
		Assert.Equal("VERY HARD: The Escape", TextOf("Mode"));
		Assert.True(Shown("Skull2"));
		StartRun();
		Assert.Equal(1.5f, Time.timeScale, 2);
		// Until sends no taps, unlike Play, so this run ends without a finish and no further tier
		// is offered.
		Until(() => GameManager.Instance.State == GameState.GameOver, 10);
		Until(() => Shown("Restart"), 5);
		Host.Wait(1.5f);
		Assert.Contains("sound: skullLaugh", Output);
		Assert.False(Shown("NextLevelHard"));
	}
}
