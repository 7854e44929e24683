/*
 * Checks the presentation layer against live scene objects: palette colours on the camera, sprites
 * and UI, wrapping background tiles, camera follow and shake, games-service reports, the game
 * portal list and sharing. Expected values are mostly read from the current palette or hero
 * position at check time rather than fixed. HeroX and Data come from GameTest.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	[Fact]
	public void APaletteColoursTheSceneAndPPicksAnother()
	{
		Launch("Level001Endless");
		var palette = PaletteController.Instance;
		var current = palette.m_currentPalette;
		Assert.Contains(current, palette.m_palettes);
		Assert.Equal(current.SkyColor, Camera.main.backgroundColor);
		// The ground colour is expected on the ground sprites and also on the hero's first
		// coloured sprite.
		Assert.Equal(current.GroundColor, palette.m_groundParent.GetComponentInChildren<SpriteRenderer>().color);
		Assert.Equal(current.SunColor, palette.m_sunParent.GetComponentInChildren<SpriteRenderer>().color);
		Assert.Equal(current.Parallax2Color, palette.m_parallax2Parent.GetComponentInChildren<SpriteRenderer>().color);
		Assert.Equal(current.GroundColor, Character.Instance.m_spritesToColor[0].color);
		Assert.Equal(current.TextColor, Object.FindObjectOfType<TextColorFromPalette>().GetComponent<UnityEngine.UI.Text>().color);
		// P is pressed up to 20 times, stopping once the palette object differs, so NotSame fails
		// only if no press changed it.
		for (int i = 0; i < 20 && palette.m_currentPalette == current; i++) Host.Key(KeyCode.P);
		Assert.NotSame(current, palette.m_currentPalette);
		Assert.Equal(palette.m_currentPalette.SkyColor, Camera.main.backgroundColor);
		// After the change, pickups take the new palette's perfect colour as well as the sky.
		Assert.Equal(palette.m_currentPalette.CollectiblePerfectColor, Object.FindObjectOfType<Collectible>().m_bgPerfect.color);
	}

	[Fact]
	public void BackgroundTilesAreTripledAndWrapAsTheViewMoves()
	{
		Launch("Level001Endless");
		var layer = PaletteController.Instance.m_parallax1Parent;
		Assert.Equal(3, layer.childCount);
		// The farthest tile x is taken before the run. Once the hero passes x = 80, some tile must
		// lie more than 20 units beyond it, which only happens if tiles are moved ahead.
		float farthest = Enumerable.Range(0, 3).Max(i => layer.GetChild(i).GetComponentInChildren<SpriteRenderer>().transform.position.x);
		StartRun();
		Play(() => HeroX > 80, 30);
		Assert.Contains(Enumerable.Range(0, 3), i => layer.GetChild(i).GetComponentInChildren<SpriteRenderer>().transform.position.x > farthest + 20);
	}

	[Fact]
	public void CameraFollowsNarrowsAsTheHeroClimbsAndShakes()
	{
		Launch("Level001Endless");
		var rig = CameraFollow.Instance.transform;
		var cam = Camera.main.transform;
		var rest = cam.localPosition;
		StartRun();
		Play(() => HeroX > 30 && Character.Instance.transform.position.y > 2, 30);
		Assert.InRange(rig.position.x - HeroX, -2f, 5f);
		// The field of view must equal 60 minus hero height to the whole degree: a hero at y = 3
		// gives 57.
		Assert.Equal(60 - Character.Instance.transform.position.y, Camera.main.fieldOfView, 0);
		// The KeepPosition object stays 8 units behind the hero, and the sun 6 units ahead of the
		// camera.
		Assert.Equal(HeroX - 8, Object.FindObjectOfType<KeepPosition>().transform.position.x, 1);
		Assert.Equal(Camera.main.transform.position.x + 6, Object.FindObjectOfType<Sun>().transform.position.x, 1);
		var look = Object.FindObjectOfType<LookAtCamera>().transform;
		// A dot product above 0.99 means the object faces the camera within about 8 degrees.
		Assert.True(Vector3.Dot(look.forward, (Camera.main.transform.position - look.position).normalized) > 0.99f);
		// The rig looks forward along z and tilts downward.
		Assert.True(rig.forward.z > 0.5f && rig.forward.y < 0);
		Play(() => PlayerPrefs.GetInt("BuildingsBroken") > 0, 60);
		// A broken building moves the camera off its rest position, and it must be back exactly
		// 4.5 s later.
		Assert.NotEqual(rest, cam.localPosition);
		Host.Wait(4.5f);
		Assert.Equal(rest, cam.localPosition);
	}

	[Fact]
	public void GamesServiceGetsReportsAndItsButtonsShowThem()
	{
		Launch("Level001Endless");
		Assert.True(Social.localUser.authenticated);
		StartRun();
		// Up to 200 s are allowed to reach 100 points; that run logs 10 jumper progress and
		// reaches the 100 score achievement but not the 200 one.
		Play(() => GameManager.Instance.Score >= 100, 200);
		Assert.Contains("achievement ACHIEVEMENT_ID_JUMPER progress 10", Output);
		Until(() => Shown("LevelUp"), 10);
		Host.Wait(3.1f);
		Host.Click("LevelUpOK");
		Until(() => Shown("Restart"), 2);
		Assert.Contains("achievement ACHIEVEMENT_ID_PLAYAH progress 1", Output);
		Assert.Contains("achievement ACHIEVEMENT_ID_HIGHSCORE100 progress 100", Output);
		Assert.DoesNotContain("ACHIEVEMENT_ID_HIGHSCORE200", Output);
		Assert.Contains("games service: score " + GameManager.Instance.Score + " on LEADERBOARD_ID_INFINITE_THE_ESCAPE", Output);
		// Saving XP level 19 alone reports the KAWAII achievement.
		SaveData.SaveXPLevel(19);
		Assert.Contains("achievement ACHIEVEMENT_ID_KAWAII progress 100", Output);
		ClickAndReload("Restart");
		Host.Click("Achievements");
		Assert.Contains("games service: achievements: ", Output);
		// Only the text after the last achievements listing is searched, so earlier output cannot
		// satisfy the check.
		Assert.Contains("ACHIEVEMENT_ID_PLAYAH 1", Output.Substring(Output.LastIndexOf("achievements:")));
		Host.Click("Leaderboard");
		Assert.Contains("games service: leaderboards: LEADERBOARD_ID_INFINITE_THE_ESCAPE " + SaveData.GetLevelData("Level001").InfiniteScore, Output);
	}

	[Fact]
	public void PortalListsTheOtherGamesForThisPlatformAndOpensTheirLinks()
	{
		Launch("Level001Endless");
		Host.Click("Levels");
		Host.Click("MoreGamesFromLevels");
		Assert.False(Shown("Level001Infinite"));
		Until(() => Object.FindObjectsOfType<ALVORIAGamePortalItem>().Length == 2, 5);
		Host.Wait(0.1f);
		var items = Object.FindObjectsOfType<ALVORIAGamePortalItem>();
		Assert.Equal(new[] { "An example item shown on Android only.", "An example item shown on both platforms." }, items.Select(i => i.m_description.text));
		// The first item's image is loaded as a 64 pixel wide texture.
		Assert.Equal(64, items[0].m_imagePlaceHolder.sprite.texture.width);
		Assert.False(Shown("Loading"));
		Host.Click("PortalLink", 3);
		// The link opened is the shared item's Android link.
		Assert.Contains("open URL: https://store.example/android/both-game", Output);
		Host.Click("CloseALVORIA");
		Assert.False(Shown("PortalLink"));
		Assert.True(Shown("MoreGames"));
	}

	[Fact]
	public void ShareWritesTheScreenshotAndSendsItWithTheModesText()
	{
		Launch("Level001Endless");
		StartRun();
		Play(() => GameManager.Instance.Score >= 2);
		Until(() => Shown("Share"), 10);
		Assert.Equal(PaletteController.Instance.m_currentPalette.SkyColor, CaptureScreenshot.Instance.m_screenshotCamera.backgroundColor);
		Assert.False(CaptureScreenshot.Instance.m_screenshotCamera.gameObject.activeSelf);
		Assert.Equal(PaletteController.Instance.m_currentPalette.GroundColor, Object.FindObjectOfType<ImageColorFromPalette>().GetComponent<UnityEngine.UI.Image>().color);
		Host.Click("Share");
		// Share must have written exactly one PNG file into the Data folder.
		var file = Directory.GetFiles(Data, "*.png").Single();
		var png = File.ReadAllBytes(file);
		// The file's first four bytes must match the fixed signature.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		// Bytes 16 to 19, read big-endian, must equal the screen width.
		Assert.Equal(Screen.width, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
		var line = Output.Split('\n').Single(l => l.Contains("startActivity"));
		// The text embeds the current score and a non-empty mode name, and the question mark is
		// escaped for the regex.
		Assert.Matches("EXTRA_TEXT=\"I just scored " + GameManager.Instance.Score + " in .+! Can you beat me\\?\"", line);
		Assert.Contains("type=image/*", line);
		// The shared stream must point at the file just written.
		Assert.Contains("EXTRA_STREAM=\"android.net.Uri.parse(file:///" + file + ")\"", line);
	}
}
