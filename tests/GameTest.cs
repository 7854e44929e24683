using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game through the host, as the README's start does, from a clean data
/// folder of its own, and plays it with the host's input.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter m_console = Console.Out;
	readonly StringWriter m_out = new StringWriter();
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Console.SetOut(m_out);
		Application.persistentDataPath = Data;
		UnityEngine.Random.InitState(7);
		AdPage.PlayTimes = 0;
		AdManager.AdCount = 1;
	}

	public void Dispose()
	{
		var errors = Engine.Errors.ToArray();
		Engine.Reset();
		Console.SetOut(m_console);
		if (Directory.Exists(Data)) Directory.Delete(Data, true);
		Assert.Empty(errors);
		Assert.DoesNotContain("ERROR ", Output);
	}

	protected string Output { get { return m_out.ToString(); } }

	protected void Boot(RuntimePlatform platform = RuntimePlatform.Android)
	{
		var portal = new Uri(Path.Combine(AppContext.BaseDirectory, "portal") + "/").AbsoluteUri;
		Host.Start(Data, platform, new Dictionary<string, string> { { "https://games.example/portal/", portal } });
	}

	/// <summary>A later launch that goes back to the given level, waiting until it can be started.</summary>
	protected void Launch(string scene, SaveData.SavedLevelData.Mode mode = SaveData.SavedLevelData.Mode.Infinite, string name = null)
	{
		PlayerPrefsX.SetBool("TutorialPlayed", true);
		PlayerPrefsX.SetBool("HasLaunchedAfterUpdate", true);
		SaveData.SavePreviousLevelData(name ?? (mode == SaveData.SavedLevelData.Mode.Infinite ? "INFINITE: The Escape" : "The Escape"), scene, mode);
		Boot();
		Until(() => Engine.ActiveScene == scene);
		Host.Wait(0.2f);
		Assert.True(Shown("StartArea"));
	}

	protected void Until(Func<bool> condition, float seconds = 30)
	{
		for (int n = (int)(seconds * 60); n > 0 && !condition(); n--) Engine.Frame();
		Assert.True(condition(), "timed out in " + Engine.ActiveScene + "\n" + Host.Look());
	}

	protected static bool Shown(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name.Replace("(Clone)", "") == name && t.gameObject.activeInHierarchy);
	}

	protected static string TextOf(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Text>().First(t => t.name == name && t.gameObject.activeInHierarchy).text;
	}

	protected static float HeroX { get { return Character.Instance.transform.position.x; } }

	/// <summary>The pickup ahead of the hero that has not been taken: its distance in x, or a large number.</summary>
	protected static float NextPickup
	{
		get
		{
			var d = UnityEngine.Object.FindObjectsOfType<Collectible>().Where(c => c.m_visuals[0].activeSelf)
				.Select(c => c.transform.position.x - HeroX).Where(x => x > -0.2f);
			return d.Any() ? d.Min() : float.MaxValue;
		}
	}

	/// <summary>Plays as a good player: a tap whenever a pickup is within the perfect zone, until the condition holds.</summary>
	protected void Play(Func<bool> until, float seconds = 60)
	{
		for (int n = (int)(seconds * 60); n > 0 && !until(); n--)
		{
			bool inReach = NextPickup < 0.2f || UnityEngine.Object.FindObjectsOfType<LevelCollectible>().Any(c => c.IsInPerfectArea && !c.m_collected);
			if (inReach && GameManager.Instance.State == GameState.GameOn) Host.Tap();
			else Engine.Frame();
		}
		Assert.True(until(), "timed out playing " + Engine.ActiveScene + "\n" + Host.Look());
	}

	protected static void StartRun()
	{
		Host.Tap();
		Assert.Equal(GameState.GameOn, GameManager.Instance.State);
	}

	/// <summary>Starts a run and lets the hero pass the first pickup, until the game-over screen's buttons show.</summary>
	protected void LoseRun()
	{
		StartRun();
		Until(() => GameManager.Instance.State == GameState.GameOver, 10);
		Until(() => Shown("Restart"), 5);
	}

	protected void ClickAndReload(string button)
	{
		var before = GameManager.Instance;
		Host.Click(button);
		Until(() => GameManager.Instance != null && GameManager.Instance != before && !Shown("LoadingScreen"), 3);
		Host.Wait(0.2f);
	}
}
