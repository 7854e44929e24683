// The host's part that Unity's player would play: it starts the game on the engine stand-in,
// runs frames at Application.targetFrameRate and turns typed commands into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Host
{
	/// <summary>Starts the game from the boot scene, with PlayerPrefs kept under dataPath.</summary>
	public static void Start(string dataPath, RuntimePlatform platform, IDictionary<string, string> rewrites)
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		Application.platform = platform;
		Application.targetFrameRate = 60;
		WWW.Rewrites.Clear();
		foreach (var r in rewrites) WWW.Rewrites[r.Key] = r.Value;
		StandInStore.SetListing(IAPManager.noAdsKey, "No Ads", "$1.99");
		Scenes.Register();
		Engine.LoadScene("Boot");
		Engine.Frame();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
	}

	public static void Wait(float seconds)
	{
		Frames((int)Math.Round(seconds * (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60)));
	}

	/// <summary>A press anywhere: the touch is down for one frame, and the start area takes it while it is shown.</summary>
	public static void Tap()
	{
		Input.Tap();
		var area = Buttons("StartArea").FirstOrDefault();
		if (area != null) area.onClick.Invoke();
		Engine.Frame();
	}

	public static bool Click(string name, int index = 1)
	{
		var button = Buttons(name).Skip(index - 1).FirstOrDefault();
		if (button == null) { Engine.Print("no button " + name + " on the screen"); return false; }
		button.onClick.Invoke();
		Engine.Frame();
		return true;
	}

	public static void Key(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Frame();
	}

	public static void ApplicationPause(bool paused)
	{
		Engine.Broadcast("OnApplicationPause", paused);
		Engine.Frame();
	}

	static IEnumerable<Button> Buttons(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.isActiveAndEnabled && b.interactable && Name(b.transform) == name);
	}

	/// <summary>Runs one command line; false once the run should end.</summary>
	public static bool Run(string line)
	{
		var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return true;
		switch (parts[0])
		{
			case "tap": Tap(); break;
			case "click" when parts.Length > 1:
				Click(parts[1], parts.Length > 2 && int.TryParse(parts[2], out int n) ? n : 1);
				break;
			case "key" when parts.Length > 1 && Enum.TryParse(parts[1], true, out KeyCode key): Key(key); break;
			case "wait" when parts.Length > 1 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s): Wait(s); break;
			case "background": ApplicationPause(true); break;
			case "foreground": ApplicationPause(false); break;
			case "look": Console.Write(Look()); break;
			case "quit": return false;
			default: Console.WriteLine("commands: tap | click NAME [N] | key NAME | wait SECONDS | background | foreground | look | quit"); break;
		}
		return !Engine.QuitRequested;
	}

	static readonly Type[] s_nearTypes =
	{
		typeof(Collectible), typeof(LevelCollectible), typeof(AutoCollectible), typeof(Obstacle), typeof(GenericObstacle),
		typeof(EnemyCharacter), typeof(PlayAudioOnCollision), typeof(TutorialCollectible), typeof(LevelEndNode)
	};

	/// <summary>The screen as text: the game's state, the hero and what lies near it, and the active UI.</summary>
	public static string Look()
	{
		var sb = new StringBuilder();
		var gm = GameManager.Instance;
		sb.Append("scene " + Engine.ActiveScene);
		if (gm) sb.Append("  state " + gm.State + "  score " + gm.Score + "  time scale " + Time.timeScale.ToString("0.00", CultureInfo.InvariantCulture));
		sb.AppendLine();
		var hero = Character.Instance;
		if (hero)
		{
			var p = hero.transform.position;
			sb.AppendLine("hero x " + F(p.x) + " y " + F(p.y) + (hero.IsAlive ? "" : " (dead)") + (hero.IsGrounded ? " grounded" : " in the air"));
			var near = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
				.Where(c => s_nearTypes.Any(t => t.IsInstanceOfType(c)) && c.transform.position.x > p.x - 3 && c.transform.position.x < p.x + 25)
				.OrderBy(c => c.transform.position.x)
				.Select(c => c.GetType().Name + (c is Collectible col ? "(" + col.m_action + ")" : c is LevelCollectible lc ? "(" + lc.m_action + ")" : "") + " x " + F(c.transform.position.x) + " y " + F(c.transform.position.y));
			sb.AppendLine("near: " + string.Join(" | ", near));
		}
		var cam = Camera.main;
		if (cam)
		{
			var c = cam.transform.position;
			var sky = cam.backgroundColor;
			sb.AppendLine("camera x " + F(c.x) + " y " + F(c.y) + " fov " + F(cam.fieldOfView) + " sky " + F(sky.r) + " " + F(sky.g) + " " + F(sky.b));
		}
		foreach (var go in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && (t.name == "Canvas" || t.GetComponent<LoadingScreen>() != null)))
			Describe(go, 0, sb);
		return sb.ToString();
	}

	static void Describe(Transform t, int depth, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy) return;
		var text = t.GetComponent<Text>();
		bool button = t.GetComponent<Button>() != null;
		if (button || (text != null && text.text.Length > 0))
		{
			sb.Append(new string(' ', depth * 2 + 2));
			if (button) sb.Append("[" + Name(t) + "]");
			if (text != null && text.text.Length > 0) sb.Append((button ? " " : t.name + ": ") + "\"" + text.text + "\"");
			sb.AppendLine();
			depth++;
		}
		if (t.GetComponent<LoadingScreen>() != null) sb.AppendLine("  (loading screen)");
		foreach (Transform child in t) Describe(child, depth, sb);
	}

	static string Name(Transform t) { return t.name.Replace("(Clone)", ""); }

	static string F(float v) { return ((float)Math.Round(v, 2) + 0f).ToString("0.00", CultureInfo.InvariantCulture); }
}
