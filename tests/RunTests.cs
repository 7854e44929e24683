/*
 * Plays runs by tapping and checks score, time scale and end states. Three situations are covered:
 * the tutorial, which stops time on each hint and ends by loading the first endless level; a full
 * endless run until it is missed; and single taps judged against the distance to the next pickup.
 * Most checks read GameManager and SaveData right after a tap, so each tap's effect can be seen on
 * its own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	[Fact]
	public void TutorialPausesOnHintsResumesOnTapAndEndsInTheFirstEndlessLevel()
	{
		Boot();
		Until(() => Engine.ActiveScene == "Tutorial", 3);
		Host.Wait(0.2f);
		StartRun();
		Until(() => Shown("TapAnywhere"), 5);
		// Time stops while a hint shows, and a tap at once scores nothing. After 2.1 s one tap
		// scores 2 and restarts time.
		Assert.Equal(0, Time.timeScale);
		Host.Tap();
		Assert.Equal(0, GameManager.Instance.Score);
		Host.Wait(2.1f);
		Host.Tap();
		Assert.Equal(2, GameManager.Instance.Score);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("TapAnywhere"));
		Until(() => Shown("HitCenter"), 5);
		Host.Wait(2.1f);
		Host.Tap();
		// The tutorial stops time again before the next scoring tap, and that tap brings the score
		// to 6.
		Until(() => Time.timeScale == 0, 5);
		Host.Tap();
		Assert.Equal(6, GameManager.Instance.Score);
		Until(() => Shown("TutorialOver"), 8);
		Assert.True(Time.timeScale < 0.5f);
		// The fade image is part way in, with alpha between 0.3 and 0.95, and reaches 1 after
		// another 2.1 s.
		Assert.InRange(Object.FindObjectOfType<FadeIn>().GetComponent<UnityEngine.UI.Image>().color.a, 0.3f, 0.95f);
		Assert.Contains("sound: gong", Output);
		Host.Wait(2.1f);
		Assert.Equal(1, Object.FindObjectOfType<FadeIn>().GetComponent<UnityEngine.UI.Image>().color.a, 2);
		Host.Tap();
		Assert.Equal(1, Time.timeScale);
		Until(() => Engine.ActiveScene == "Level001Endless", 1);
		Assert.True(SaveData.HasPlayedTutorial());
		Assert.Equal("Level001Endless", SaveData.GetPreviouslyLoadedLevelData().Scene);
	}

	[Fact]
	public void EndlessRunScoresPerfectTapsAndEndsOnAMiss()
	{
		Launch("Level001Endless");
		StartRun();
		Host.Wait(1);
		// One second into the run the hero moves at 7 to 7.6 units per second along x.
		Assert.InRange(Character.Instance.GetComponent<Rigidbody>().velocity.x, 7f, 7.6f);
		Play(() => GameManager.Instance.Score >= 6, 20);
		Assert.Equal("6", TextOf("Score"));
		Assert.True(Time.timeScale > 1);
		Assert.True(Object.FindObjectsOfType<LevelObject>().Length >= 4);
		Until(() => GameManager.Instance.State == GameState.GameOver, 10);
		Assert.True(Shown("TooLate"));
		Assert.False(Character.Instance.IsAlive);
		// The best is saved under Level001, though the scene played was Level001Endless.
		Assert.Equal(6, SaveData.GetLevelData("Level001").InfiniteScore);
		Assert.Equal("6", TextOf("BestScore"));
	}

	[Fact]
	public void TapOutsideTheOkZoneIsTooSoonAndFallingEndsTheRun()
	{
		Launch("Level001Endless");
		StartRun();
		// Tapping as soon as NextPickup drops below 1.6 is too soon, while the test below scores
		// at under 0.9. The OK zone therefore starts between those two values.
		Until(() => NextPickup < 1.6f);
		Host.Tap();
		Assert.Equal(GameState.GameOver, GameManager.Instance.State);
		Assert.True(Shown("TooSoon"));

		Launch("Level001Endless");
		StartRun();
		// Placing the hero at y = -11 ends the run within 0.1 s.
		Character.Instance.transform.position = new Vector3(2, -11, 0);
		Host.Wait(0.1f);
		Assert.Equal(GameState.GameOver, GameManager.Instance.State);
	}

	[Fact]
	public void OkTapScoresOneAndSpeedsTimeUp()
	{
		Launch("Level001Endless");
		StartRun();
		Until(() => NextPickup < 0.9f);
		float before = Time.timeScale;
		Host.Tap();
		Assert.Equal(1, GameManager.Instance.Score);
		// An OK tap raises time scale by at least 0.03.
		Assert.True(Time.timeScale >= before + 0.03f);
	}
}
