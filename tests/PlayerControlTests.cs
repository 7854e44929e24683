/*
 * Checks input-driven flow: the restart count behind interstitial and own-game ads, Escape acting
 * as a back button across menus, pause and game over, music fading and mute, and the debug keys.
 * Logged sounds and ads are counted in Output as text. The tests therefore compare counts taken
 * before and after an action rather than the whole log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerControlTests : GameTest
{
	[Fact]
	public void RestartsCountTowardsInterstitialsAndEverySeventhPlayShowsTheOwnAd()
	{
		Launch("Level001Endless");
		// The loop runs plays 2 to 7, and the expected video count is 0 below 4, 1 below 7 and 2
		// at 7; play 5, for example, gives 5 < 7, so 1.
		for (int play = 2; play <= 7; play++)
		{
			Assert.False(Shown("OwnGameAd1"));
			LoseRun();
			ClickAndReload("Restart");
			Assert.Equal("Level001Endless", Engine.ActiveScene);
			// Splitting on the phrase yields one more piece than it has occurrences, so the minus
			// one leaves the count.
			Assert.Equal(play < 4 ? 0 : play < 7 ? 1 : 2, Output.Split("ads: showing video").Length - 1);
		}
		Assert.True(Shown("OwnGameAd1"));
		Host.Click("AdClose");
		Assert.False(Shown("OwnGameAd1"));
	}

	[Fact]
	public void BackKeyPausesClosesRestartsAndOpensTheExitDialog()
	{
		Launch("Level001Endless");
		Host.Click("Settings");
		// Escape first closes settings, the next press opens the Exit dialog, and a third asks the
		// engine to quit.
		Host.Key(KeyCode.Escape);
		Assert.False(Shown("RestorePurchases"));
		Host.Key(KeyCode.Escape);
		Assert.True(Shown("Exit"));
		Host.Key(KeyCode.Escape);
		Assert.True(Engine.QuitRequested);

		Launch("Level001Endless");
		Host.Key(KeyCode.Escape);
		Host.Click("Cancel");
		Assert.False(Shown("Exit"));
		StartRun();
		Host.Key(KeyCode.Escape);
		Assert.True(Shown("Continue"));
		Assert.Equal(GameState.Paused, GameManager.Instance.State);
		Host.Wait(0.1f);
		// After 0.1 s of pause, time scale must be below 0.01, and the hero's x must not change,
		// at one decimal, over the next second.
		Assert.True(Time.timeScale < 0.01f);
		float x = HeroX;
		Host.Wait(1);
		Assert.Equal(x, HeroX, 1);
		Host.Click("Continue");
		Assert.Equal(GameState.GameOn, GameManager.Instance.State);
		Assert.Equal(1, Time.timeScale, 1);
		// An application pause event shows Continue like Escape does; Escape from that pause then
		// reloads the scene.
		Host.ApplicationPause(true);
		Assert.True(Shown("Continue"));
		var paused = GameManager.Instance;
		Host.Key(KeyCode.Escape);
		// The scene name stays the same across a reload, so the new GameManager instance is what
		// proves the reload happened.
		Until(() => GameManager.Instance != paused && GameManager.Instance != null, 3);
		Host.Wait(0.3f);
		StartRun();
		ClickAndReload("Quit");
		Assert.Equal(GameState.WaitingStart, GameManager.Instance.State);

		// Escape after a lost run also reloads the scene.
		LoseRun();
		var before = GameManager.Instance;
		Host.Key(KeyCode.Escape);
		Until(() => GameManager.Instance != before && GameManager.Instance != null, 3);
	}

	[Fact]
	public void MusicFadesUnderLevelSelectionAndMuteIsKept()
	{
		Launch("Level001Endless");
		Assert.Contains("sound: music", Output);
		var music = AudioManager.Instance.m_musicSource;
		Host.Click("Levels");
		Host.Wait(0.6f);
		// With level selection open the music falls to about 0.3, and after closing it returns to
		// 1; both are read after 0.6 s.
		Assert.Equal(0.3f, music.volume, 1);
		Host.Click("LevelSelectionClose");
		Host.Wait(0.6f);
		Assert.Equal(1f, music.volume, 1);

		Host.Click("Audio");
		Assert.True(SaveData.IsAudioMuted());
		Assert.All(Object.FindObjectsOfType<AudioSource>(), a => Assert.True(a.mute));
		// Sound lines are counted before the run, and while muted the run must add none.
		int lines = Output.Split('\n').Count(l => l.Contains("sound:"));
		StartRun();
		Play(() => GameManager.Instance.Score >= 2);
		Assert.Equal(lines, Output.Split('\n').Count(l => l.Contains("sound:")));

		Launch("Level001Endless");
		Assert.True(AudioManager.Instance.m_musicSource.mute && AudioManager.Instance.m_sfxSource.mute);
		Host.Click("Audio");
		Assert.False(SaveData.IsAudioMuted());
		int clicks = Output.Split("sound: buttonClick").Length;
		Host.Click("Settings");
		// Exactly one more click sound after Settings shows that unmuting restored button sounds.
		Assert.Equal(clicks + 1, Output.Split("sound: buttonClick").Length);
	}

	[Fact]
	public void DebugKeysClearSavedDataRestartAndWinTheLevel()
	{
		SaveData.SaveXP(12);
		Launch("Level002", SaveData.SavedLevelData.Mode.Stars, "On The Roof");
		StartRun();
		Play(() => GameManager.Instance.Score >= 16);
		// C ends the level with the hero alive, and the score of at least 16 on level 2 is saved
		// as two stars.
		Host.Key(KeyCode.C);
		Assert.Equal(GameState.GameOver, GameManager.Instance.State);
		Assert.True(Character.Instance.IsAlive);
		Assert.Equal(2, SaveData.GetLevelData("Level002").StarsCount);
		Until(() => Shown("NextLevel"), 4);

		var before = GameManager.Instance;
		Host.Key(KeyCode.R);
		Until(() => GameManager.Instance != before && GameManager.Instance != null, 3);
		Assert.Equal("Level002", Engine.ActiveScene);
		// D clears the saved XP set at the start and the tutorial flag.
		Host.Key(KeyCode.D);
		Assert.Equal(0, SaveData.GetXP());
		Assert.False(SaveData.HasPlayedTutorial());
	}
}
