/*
 * Plays runs with GameTest's tapping player and checks the printed sound, achievement and
 * leaderboard lines, the counters kept in PlayerPrefs, the XP star's fill, the level-up panel, and
 * the scene that the Stars mode button opens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOverTests : GameTest
{
	[Fact]
	public void ObstaclesAndEnemiesBreakWithSoundAndCounters()
	{
		Launch("Level001Endless");
		StartRun();
		var auto = Object.FindObjectsOfType<AutoCollectible>();
		// Besides the two counters and the fence sound, play goes on until the hero is off the
		// ground between 1 and 3 units past an auto pickup.
		Play(() => PlayerPrefs.GetInt("EnemiesKilled") > 0 && PlayerPrefs.GetInt("BuildingsBroken") > 0 && Output.Contains("fenceBreak")
			&& Object.FindObjectsOfType<AutoCollectible>().Any(a => HeroX > a.transform.position.x + 1 && HeroX < a.transform.position.x + 3 && !Character.Instance.IsGrounded), 90);
		Assert.Contains("sound: punch", Output);
		Assert.Contains("sound: woodExplosion", Output);
		Assert.Contains("sound: bell", Output);
		Assert.Contains("achievement ACHIEVEMENT_ID_FIGHTER progress 1", Output);
		Assert.Contains("achievement ACHIEVEMENT_ID_BREAKER progress 1", Output);
		var killed = Object.FindObjectsOfType<EnemyCharacter>().First(e => !e.m_collider.enabled);
		Assert.Contains(Object.FindObjectsOfType<GenericObstacle>(), g => g.m_rigidbodies.All(r => !r || !r.isKinematic));
		Assert.Contains(Object.FindObjectsOfType<BreakableObstacle>(), b => !b.m_visualsToHide[0].activeSelf);
		var pieces = Object.FindObjectsOfType<LevelObject>().Count(l => l.name.StartsWith("PieceJump"));
		// There must be at least one breakable obstacle, but fewer than the level objects named
		// PieceJump.
		Assert.InRange(Object.FindObjectsOfType<BreakableObstacle>().Length, 1, pieces - 1);
		Host.Wait(3);
		Assert.False(killed);
	}

	[Fact]
	public void EndlessGameOverKeepsTheBestFillsTheStarAndOpensStarsMode()
	{
		Launch("Level001Endless");
		StartRun();
		Play(() => GameManager.Instance.Score >= 26);
		int score = GameManager.Instance.Score;
		Until(() => GameManager.Instance.State == GameState.GameOver, 10);
		Until(() => Shown("StarsMode"), 3);
		Assert.True(Shown("Restart") && Shown("Share"));
		Assert.Equal(score, SaveData.GetXP());
		// The star's fill is the score over 30. For example, a score of 26 gives about 0.87,
		// checked to two decimal places.
		Assert.Equal(score / 30f, Object.FindObjectsOfType<Image>().First(i => i.name == "LevelUpStar").fillAmount, 2);
		Assert.Contains("games service: score " + score + " on LEADERBOARD_ID_INFINITE_THE_ESCAPE", Output);
		Host.Click("StarsMode");
		Until(() => Engine.ActiveScene == "Level001", 2);
		var data = SaveData.GetPreviouslyLoadedLevelData();
		Assert.Equal("Stars", data.LevelMode);
		Assert.Equal("The Escape", data.Name);
	}

	[Fact]
	public void AFullStarLevelsUpWithTheNewRankTitle()
	{
		// 28 saved XP plus a score of at least 2 reaches 30 or more, so this run fills the star.
		// The asserts below then expect level 1 with XP back at 0.
		SaveData.SaveXP(28);
		Launch("Level001Endless");
		StartRun();
		Play(() => GameManager.Instance.Score >= 2);
		Until(() => GameManager.Instance.State == GameState.GameOver, 10);
		Until(() => Shown("LevelUp"), 6);
		Assert.False(Shown("Restart"));
		// The OK button of the level-up panel is expected only after waiting a further 3.1
		// seconds.
		Host.Wait(3.1f);
		Assert.True(Shown("LevelUpOK"));
		Assert.Equal(1, SaveData.GetXPLevel());
		Assert.Equal(0, SaveData.GetXP());
		Assert.Equal("Aruku", TextOf("RankTitle"));
		Assert.Contains("sound: rank1", Output);
		Host.Click("LevelUpOK");
		Until(() => Shown("Restart"), 2);
		Assert.False(Shown("LevelUp"));
		Assert.False(Shown("StarsMode"));
	}
}
