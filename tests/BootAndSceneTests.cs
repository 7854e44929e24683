/*
 * Boots the game from a fresh data folder and checks which scene a first or later launch opens,
 * that the loading screen shows and goes away, and that the old BestScore preference is moved into
 * level data only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootAndSceneTests : GameTest
{
	[Fact]
	public void FirstLaunchGoesToTheTutorialThroughTheLoadingScreen()
	{
		Boot();
		Until(() => Shown("LoadingScreen"), 1);
		Until(() => Engine.ActiveScene == "Tutorial", 2);
		Until(() => !Shown("LoadingScreen"), 2);
		// Even though the tutorial is the scene that loads, the first launch records
		// Level001Endless as the previous scene.
		Assert.Equal("Level001Endless", PlayerPrefs.GetString("PreviouslyLoadedScene"));
	}

	[Fact]
	public void LaterLaunchGoesToTheLastLevelAndMovesTheOldBestScoreOnce()
	{
		PlayerPrefsX.SetBool("TutorialPlayed", true);
		PlayerPrefs.SetInt("BestScore", 42);
		Boot();
		Until(() => Engine.ActiveScene == "Level001Endless", 3);
		Assert.Equal(42, SaveData.GetLevelData("Level001").InfiniteScore);
		Host.Wait(0.2f);
		Assert.Equal("42", TextOf("BestScore"));

		// The second boot must not copy the new value of 7, so the Level001Endless key still holds
		// the 42 moved earlier.
		PlayerPrefs.SetInt("BestScore", 7);
		SaveData.SavePreviousLevelData("On The Roof", "Level002", SaveData.SavedLevelData.Mode.Stars);
		Boot();
		Until(() => Engine.ActiveScene == "Level002", 3);
		Assert.Equal(42, PlayerPrefs.GetInt("Level001Endless"));
	}

	[Fact]
	public void RestartReloadsTheActiveSceneAndTheLoadingScreenGoesAway()
	{
		Launch("Level002Endless");
		var before = GameManager.Instance;
		SceneHandler.RestartLevel();
		Until(() => GameManager.Instance != null && GameManager.Instance != before, 2);
		Assert.Equal("Level002Endless", SceneManager.GetActiveScene().name);
		Until(() => !Shown("LoadingScreen"), 2);
		// The old manager must test false, as a destroyed Unity object does, which shows the
		// reload replaced it.
		Assert.False(before);
		Assert.Empty(Engine.Errors);
	}
}
