// The scenes the game loads, built in code (Unity would read them from its editor's scene files),
// and the prefabs they use. Each builder creates the game's own classes and sets the values the
// editor would hold; art is blank.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Art;

static class Scenes
{
	public static readonly string[] LevelNames = { "The Escape", "On The Roof", "Junkyard", "Wilderness", "Mountain Pass" };
	public const string GameName = "Runner";

	static readonly LevelUnlockRequirement[] s_requirements =
	{
		new LevelUnlockRequirement { Type = LevelUnlockRequirement.LockType.Points, RequiredCount = 0 },
		new LevelUnlockRequirement { Type = LevelUnlockRequirement.LockType.Points, RequiredCount = 50 },
		new LevelUnlockRequirement { Type = LevelUnlockRequirement.LockType.Stars, RequiredCount = 3 },
		new LevelUnlockRequirement { Type = LevelUnlockRequirement.LockType.Points, RequiredCount = 150 },
		new LevelUnlockRequirement { Type = LevelUnlockRequirement.LockType.Skulls, RequiredCount = 3 },
	};

	static GameObject s_pieceOK, s_piecePerfect, s_hitParticle;
	static LevelData s_levelData;
	static LevelObject[] s_pieces;

	public static void Register()
	{
		Engine.Build(() =>
		{
			Resources.Register("LoadingScreen", Engine.MakeAsset(LoadingScreenPrefab()));
			s_pieceOK = Engine.MakeAsset(PickupParticle("CollectOK", CollectibleParticleEffect.MyColor.OK));
			s_piecePerfect = Engine.MakeAsset(PickupParticle("CollectPerfect", CollectibleParticleEffect.MyColor.Perfect));
			s_hitParticle = Engine.MakeAsset(HitParticle());
			s_pieces = new[] { PieceJump(), PieceAttack(), PieceFlip(), PieceAuto() }.Select(p => Engine.MakeAsset(p)).ToArray();
		});
		Engine.RegisterScene("Boot", Boot);
		Engine.RegisterScene("Tutorial", Tutorial);
		for (int i = 1; i <= 5; i++)
		{
			int level = i;
			string scene = "Level00" + i;
			Engine.RegisterScene(scene + "Endless", () => Endless(level));
			Engine.RegisterScene(scene, () => StarsLevel(level));
		}
	}

	static GameObject LoadingScreenPrefab()
	{
		var go = Go("LoadingScreen");
		var ls = go.AddComponent<LoadingScreen>();
		ls.m_fadeTime = 0.5f;
		ls.m_image = go.AddComponent<Image>();
		ls.m_image.color = new Color(0, 0, 0, 0);
		return go;
	}

	static void Boot()
	{
		Make<Initializer>("Initializer").m_skipTutorial = false;
		Make<GameCenterManager>("GameCenterManager");
		Make<IAPManager>("IAPManager");
		Make<AdManager>("AdManager");
	}

	// ---- prefabs ----

	static GameObject PickupParticle(string name, CollectibleParticleEffect.MyColor color)
	{
		var go = Go(name);
		Particles(go, 0.8f);
		go.AddComponent<CollectibleParticleEffect>().m_color = color;
		go.AddComponent<DestroyParticleAfterFinish>();
		return go;
	}

	static GameObject HitParticle()
	{
		var go = Go("HitParticle");
		Particles(go, 0.6f);
		go.AddComponent<ParticleColorFromPalette>();
		go.AddComponent<DestroyParticleAfterFinish>();
		return go;
	}

	static Collectible Pickup(Transform parent, float x, Character.Action action, Vector3 force)
	{
		var c = Make<Collectible>("Collectible" + action, parent, x, 1);
		c.m_action = action;
		c.m_force = force;
		c.m_bgOK = SpriteChild("bgOK", c.transform, 2.2f, 2.2f);
		c.m_bgPerfect = SpriteChild("bgPerfect", c.transform, 0.52f, 0.52f);
		c.m_visuals = new[] { c.m_bgOK.gameObject, c.m_bgPerfect.gameObject };
		c.m_particleCollectOKPrefab = s_pieceOK;
		c.m_particleCollectPerfectPrefab = s_piecePerfect;
		c.m_animParent = c.transform;
		c.gameObject.AddComponent<LineRenderer>();
		c.gameObject.AddComponent<RenderTrajectory>();
		return c;
	}

	static LevelObject Piece(string name)
	{
		var lo = Make<LevelObject>(name);
		lo.m_radius = 8;
		return lo;
	}

	static LevelObject PieceJump()
	{
		var lo = Piece("PieceJump");
		Pickup(lo.transform, 0, Character.Action.Jump, new Vector3(6, 7, 0));
		var ob = Make<BreakableObstacle>("Crate", lo.transform, -4, 0.75f);
		ob.m_optional = true;
		Box(ob.gameObject, 1.5f, 1.5f, true);
		var visual = SpriteChild("CrateSprite", ob.transform, 1.5f, 1.5f);
		ob.m_visualsToHide = new[] { visual.gameObject };
		ob.m_posNode = Go("PosNode", ob.transform).transform;
		var debris = Go("CrateDebris");
		for (int i = 0; i < 3; i++)
		{
			var plank = Go("Plank" + i, debris.transform, i * 0.4f - 0.4f, 0);
			plank.AddComponent<Rigidbody>().velocity = new Vector3(2 + i, 4, 0);
			plank.AddComponent<DestroyIfUnderYPos>();
			SpriteChild("PlankSprite", plank.transform, 0.5f, 0.2f);
		}
		ob.m_destructionPrefab = Engine.MakeAsset(debris);
		return lo;
	}

	static LevelObject PieceAttack()
	{
		var lo = Piece("PieceAttack");
		Pickup(lo.transform, 0, Character.Action.Attack, new Vector3(8, 3, 0));
		var enemy = Make<EnemyCharacter>("Enemy", lo.transform, 3, 0.8f);
		enemy.gameObject.AddComponent<Rigidbody>();
		enemy.m_collider = Box(enemy.gameObject, 0.8f, 1.6f, true);
		enemy.m_hitParticle = s_hitParticle;
		enemy.gameObject.AddComponent<DestroyIfUnderYPos>();
		SpriteChild("EnemySprite", enemy.transform, 0.8f, 1.6f);
		return lo;
	}

	static LevelObject PieceFlip()
	{
		var lo = Piece("PieceFlip");
		Pickup(lo.transform, 0, Character.Action.Flip, new Vector3(5, 9, 0));
		var ob = Make<GenericObstacle>("Fence", lo.transform, -4, 1);
		Box(ob.gameObject, 1, 2, true);
		var parts = new List<Rigidbody>();
		for (int i = 0; i < 2; i++)
		{
			var part = Go("FencePart" + i, ob.transform, 0, i - 0.5f);
			parts.Add(part.AddComponent<Rigidbody>());
			part.AddComponent<DestroyIfUnderYPos>();
			SpriteChild("FencePartSprite", part.transform, 1, 1);
		}
		ob.m_rigidbodies = parts.ToArray();
		ob.m_colliders = new Collider[0];
		ob.m_hitParticle = s_hitParticle;
		ob.m_hitParticleYOffset = 1;
		ob.m_destroyForceUp = 5;
		ob.m_destroyForceRight = 4;
		ob.m_destroyAngularVelocity = 8;
		ob.m_destroyAudioClip = Sound("fenceBreak");
		ob.m_volume = 0.8f;
		var sound = Make<PlayAudioOnCollision>("Bell", lo.transform, -6, 1);
		Box(sound.gameObject, 0.5f, 3, true);
		sound.m_audioClip = Sound("bell");
		return lo;
	}

	static LevelObject PieceAuto()
	{
		var lo = Piece("PieceAuto");
		var auto = Make<AutoCollectible>("AutoJump", lo.transform, -4, 0.5f);
		Box(auto.gameObject, 0.5f, 1, true);
		auto.m_action = Character.Action.Jump;
		auto.m_force = new Vector3(6, 7, 0);
		Pickup(lo.transform, 1, Character.Action.AirAttack, new Vector3(6, 5, 0));
		return lo;
	}

	// ---- scenes ----

	static void Tutorial()
	{
		var ui = Common(LeaderboardID.ID.InfiniteTheEscape, false);
		var screen = Make<TutorialScreen>("TutorialScreen", ui);
		screen.m_tapAnywhereContent = Hint(screen.transform, "TapAnywhere", "TAP ANYWHERE WHEN THE ICON IS ON YOU");
		screen.m_centerTut = Hint(screen.transform, "HitCenter", "TAP RIGHT IN THE CENTRE FOR A PERFECT");
		screen.m_tutorialOver = Hint(screen.transform, "TutorialOver", "WELL DONE! TAP TO PLAY");
		screen.m_tutorialOver.AddComponent<TutorialGameOverScreen>();
		var fade = Make<Image>("FadeIn", ui);
		fade.color = Color.black;
		fade.gameObject.AddComponent<FadeIn>();
		fade.gameObject.SetActive(false);
		var logic = Make<TutorialLogic>("TutorialLogic");
		logic.m_fadeIn = fade.gameObject.GetComponent<FadeIn>();
		var level = Go("TutorialLevel").transform;
		TutorialStep(level, 8, TutorialCollectible.Type.TapAnywhere, Character.Action.Jump, new Vector3(6, 7, 0));
		TutorialStep(level, 22, TutorialCollectible.Type.HitCenter, Character.Action.Attack, new Vector3(8, 3, 0));
		TutorialStep(level, 36, TutorialCollectible.Type.None, Character.Action.Flip, new Vector3(5, 9, 0));
	}

	static GameObject Hint(Transform parent, string name, string text)
	{
		var go = Go(name, parent, 0, 0, false);
		go.AddComponent<Text>().text = text;
		Anim(go, name + "Hint", 3).gameObject.AddComponent<TutorialTimer>();
		return go;
	}

	/// <summary>A pickup and the trigger in front of it that pauses with the hero within the pickup's perfect zone.</summary>
	static void TutorialStep(Transform parent, float x, TutorialCollectible.Type type, Character.Action action, Vector3 force)
	{
		Pickup(parent, x, action, force);
		var trigger = Make<TutorialCollectible>("Tutorial" + type, parent, x + 0.7f, 1);
		trigger.m_type = type;
		Box(trigger.gameObject, 1, 4, true);
	}

	static void Endless(int level)
	{
		Common((LeaderboardID.ID)System.Math.Min(level - 1, 3), false);
		var gen = Make<LevelGenerator>("LevelGenerator");
		gen.m_levelObjectPrefabs = s_pieces;
	}

	static void StarsLevel(int level)
	{
		var ui = Common((LeaderboardID.ID)System.Math.Min(level - 1, 3), true);
		var data = s_levelData;
		data.StarLimit1 = 6 + level;
		data.StarLimit2 = 12 + level;
		data.StarLimit3 = 18 + level;
		var root = Go("Level").transform;
		var actions = new[] { Character.Action.Jump, Character.Action.Attack, Character.Action.Flip, Character.Action.Jump };
		var forces = new[] { new Vector3(6, 7, 0), new Vector3(8, 3, 0), new Vector3(5, 9, 0), new Vector3(6, 7, 0) };
		float x = 14;
		for (int i = 0; i < 12; i++, x += 14)
		{
			var c = Make<LevelCollectible>("LevelCollectible" + (i + 1), root, x, 1);
			c.m_action = actions[i % 4];
			c.m_force = forces[i % 4];
			c.m_bgOK = SpriteChild("bgOK", c.transform, 2.2f, 2.2f);
			c.m_bgPerfect = SpriteChild("bgPerfect", c.transform, 0.52f, 0.52f);
			c.m_visuals = new[] { c.m_bgOK.gameObject, c.m_bgPerfect.gameObject };
			c.m_particleCollectOKPrefab = s_pieceOK;
			c.m_particleCollectPerfectPrefab = s_piecePerfect;
			c.m_animParent = c.transform;
			Zone(c.transform, CollectibleAreaTrigger.Type.InArea, 3.6f);
			Zone(c.transform, CollectibleAreaTrigger.Type.OK, 2.2f);
			Zone(c.transform, CollectibleAreaTrigger.Type.Perfect, 0.52f);
		}
		var end = Make<LevelEndNode>("LevelEnd", root, x, 1);
		Box(end.gameObject, 1, 6, true);
		end.m_animator = Anim(end.gameObject, "LevelEndFlag");
	}

	/// <summary>A trigger as wide as the zone, less the hero's width, so that the hero's centre decides.</summary>
	static void Zone(Transform parent, CollectibleAreaTrigger.Type type, float width)
	{
		var t = Make<CollectibleAreaTrigger>(type.ToString(), parent);
		t.m_type = type;
		Box(t.gameObject, System.Math.Max(width - 0.8f, 0.05f), 8, true);
	}

	/// <summary>What every game scene holds; returns the UI root.</summary>
	static Transform Common(LeaderboardID.ID leaderboard, bool levelCamera)
	{
		// Created first, so that its Start chooses the palette before the Starts that read it.
		var palette = Make<PaletteController>("PaletteController");
		var rig = Make<CameraFollow>("CameraRig", null, 3, 3);
		rig.transform.localPosition = new Vector3(3, 3, -12);
		rig.m_offset = new Vector3(3, 3, -12);
		rig.m_targetOffset = new Vector3(3, 1, 0);
		rig.m_levelCamera = levelCamera;
		var cam = Make<Camera>("Main Camera", rig.transform);
		cam.gameObject.tag = "MainCamera";
		var shot = Make<CaptureScreenshot>("ScreenshotCamera");
		shot.m_screenshotCamera = Make<Camera>("ShotCamera", shot.transform);
		shot.m_screenshotCamera.gameObject.AddComponent<SetCameraPaletteColor>();

		var hero = Hero();
		var ground = Go("Ground", null, 0, -1);
		Box(ground, 20000, 2, false);
		var groundArt = Go("GroundArt", null, 0, -1).transform;
		SpriteChild("GroundSprite", groundArt, 40, 2);

		palette.m_palettes = new[]
		{
			new Palette { GroundColor = new Color(0.2f, 0.15f, 0.1f), SkyColor = new Color(1, 0.6f, 0.3f), SunColor = new Color(1, 0.9f, 0.5f), Parallax1Color = new Color(0.5f, 0.3f, 0.2f), Parallax2Color = new Color(0.7f, 0.4f, 0.3f), Parallax3Color = new Color(0.9f, 0.5f, 0.4f), TextColor = Color.white, CollectibleOKColor = new Color(1, 1, 1), CollectiblePerfectColor = new Color(1, 0.3f, 0.3f), ForegroundColor = Color.black },
			new Palette { GroundColor = new Color(0.1f, 0.1f, 0.2f), SkyColor = new Color(0.3f, 0.5f, 0.9f), SunColor = new Color(1, 1, 0.8f), Parallax1Color = new Color(0.2f, 0.3f, 0.5f), Parallax2Color = new Color(0.3f, 0.4f, 0.7f), Parallax3Color = new Color(0.4f, 0.5f, 0.8f), TextColor = Color.white, CollectibleOKColor = new Color(0.9f, 0.9f, 1), CollectiblePerfectColor = new Color(1, 0.8f, 0.2f), ForegroundColor = Color.black },
			new Palette { GroundColor = new Color(0.1f, 0.2f, 0.1f), SkyColor = new Color(0.6f, 0.9f, 0.6f), SunColor = new Color(1, 1, 1), Parallax1Color = new Color(0.2f, 0.4f, 0.2f), Parallax2Color = new Color(0.3f, 0.6f, 0.3f), Parallax3Color = new Color(0.5f, 0.7f, 0.5f), TextColor = Color.black, CollectibleOKColor = new Color(1, 1, 0.9f), CollectiblePerfectColor = new Color(0.9f, 0.2f, 0.6f), ForegroundColor = Color.black },
		};
		palette.m_groundParent = groundArt;
		var layers = new List<LoopingObject>();
		Transform Layer(string name, float depth)
		{
			var parent = Go(name).transform;
			parent.localPosition = new Vector3(0, 2, depth);
			var tile = Make<LoopingObject>(name + "Tile", parent);
			SpriteChild(name + "Sprite", tile.transform, 30, 6);
			layers.Add(tile);
			return parent;
		}
		palette.m_parallax1Parent = Layer("Parallax1", 10);
		palette.m_parallax2Parent = Layer("Parallax2", 20);
		palette.m_parallax3Parent = Layer("Parallax3", 30);
		palette.m_loopingObjects = layers.ToArray();
		palette.m_sunParent = Go("SunParent", null, 0, 8).transform;
		var sun = Make<Sun>("Sun", palette.m_sunParent);
		sun.m_offset = 6;
		SpriteChild("SunSprite", sun.transform, 3, 3).gameObject.AddComponent<LookAtCamera>();
		var flag = Go("Flag", groundArt, 2, 1.5f);
		SpriteChild("FlagSprite", flag.transform).gameObject.AddComponent<SpriteColorFromPalette>();
		Anim(flag, "FlagWave", 1.2f, true);
		flag.AddComponent<AnimationStartTimeOffset>();
		var speed = flag.AddComponent<VariateAnimationSpeed>();
		speed.m_baseSpeed = 1;
		speed.m_variation = 0.2f;
		var fog = Make<KeepPosition>("Fog", null, -8, 0);
		fog.m_target = hero.transform;
		SpriteChild("FogSprite", fog.transform, 4, 10);


		Make<GameManager>("GameManager");
		Make<UserControl>("UserControl");
		Make<CommonShortcutKeys>("CommonShortcutKeys");
		var data = s_levelData = Make<LevelData>("LevelData");
		data.LeaderboardID = leaderboard;
		data.TimeScaleHard = 1.3f;
		data.TimeScaleVeryHard = 1.5f;
		data.TimeScaleInsane = 1.8f;

		var ui = UI();
		// After the UI, so that the buttons shown by platform at Start are muted with the rest.
		var audio = Make<AudioManager>("AudioManager");
		audio.m_musicSource = Make<AudioSource>("Music", audio.transform);
		audio.m_musicSource.clip = Sound("music");
		audio.m_musicSource.loop = true;
		audio.m_hardMusic = Sound("hardMusic");
		audio.m_runSource = Make<AudioSource>("Run", audio.transform);
		audio.m_runSource.clip = Sound("footsteps");
		audio.Clips = new AudioClipList
		{
			characterShouts = new[] { Sound("shout1"), Sound("shout2"), Sound("shout3") },
			characterPerfects = new[] { Sound("perfect1"), Sound("perfect2") },
			characterDeaths = new[] { Sound("death1"), Sound("death2") },
			levelClips = Enumerable.Range(0, SaveData.XPLevels.Length).Select(i => Sound("rank" + i)).ToArray(),
			phuuh = Sound("phuuh"), woodExplosion = Sound("woodExplosion"), buttonClick = Sound("buttonClick"),
			punch = Sound("punch"), land = Sound("land"), gong = Sound("gong"),
		};
		Fill(audio);
		return ui;
	}

	static Character Hero()
	{
		var go = Go("Hero");
		go.tag = "Player";
		go.AddComponent<Rigidbody>();
		Box(go, 0.8f, 1.6f, false, 0, 0.8f);
		var anim = Go("CharAnim", go.transform);
		var ctrl = anim.AddComponent<CharAnimController>();
		ctrl.m_animator = anim.AddComponent<Animation>();
		ctrl.m_clipRun = Clip("run", 0.5f, true);
		ctrl.m_clipRun.AddEvent(new AnimationEvent { time = 0.25f, functionName = "Step" });
		ctrl.m_clipIdle = Clip("idle", 1, true);
		Fill(ctrl);
		var gravel = Go("Gravel", anim.transform);
		Particles(gravel, 0.3f);
		gravel.AddComponent<ParticleColorFromPalette>();
		anim.AddComponent<AnimationEvents>().m_gravelParticle = gravel.GetComponent<ParticleSystem>();

		var character = go.AddComponent<Character>();
		character.m_force = 1250;
		character.m_maxSpeed = 7;
		character.m_spritesToColor = new[] { SpriteChild("HeadSprite", go.transform, 0.6f, 0.6f, 0, 1.3f) };
		var eyes = Make<CharacterEyes>("Eyes", go.transform, 0.1f, 1.35f);
		eyes.m_eyes = new[] { SpriteChild("Eye", eyes.transform, 0.1f, 0.1f) };
		eyes.m_particles = new[] { Particles(Go("EyeGlow", eyes.transform), 1, true) };
		character.m_eyes = eyes;
		character.m_scarfRoots = Enumerable.Range(0, 2).Select(i => Go("Scarf" + i, go.transform, -0.2f, 1.1f).AddComponent<HingeJoint>()).ToArray();

		var body = Go("Body", go.transform);
		var skin = body.AddComponent<SkinnedMeshRenderer>();
		skin.sharedMesh = new Mesh { name = "HeroMesh", vertices = new[] { new Vector3(0, 0.4f), new Vector3(0, 0.9f), new Vector3(0, 1.2f) } };
		body.AddComponent<Puppet2D_Bakedmesh>();
		var ffd = body.AddComponent<Puppet2D_FFDStoreData>();
		for (int i = 0; i < 3; i++) ffd.FFDCtrls.Add(Go("Bone" + i, body.transform).transform);
		return character;
	}

	// ---- UI ----

	static Transform UI()
	{
		var canvas = Go("Canvas").transform;
		var ui = Make<IngameUIManager>("IngameUI", canvas);
		var t = ui.transform;

		var main = ui.m_mainScreen = Make<MainScreen>("MainScreen", t);
		main.m_scoreText = Label("Score", main.transform, "0");
		main.m_scoreText.gameObject.AddComponent<TextColorFromPalette>();
		main.m_bestScoreContent = Go("Best", main.transform);
		Label("BestLabel", main.m_bestScoreContent.transform, "BEST");
		main.m_bestScoreText = Label("BestScore", main.m_bestScoreContent.transform, "0");
		main.m_tapToStartText = Label("TapToStart", main.transform, "TAP TO START");
		main.m_tapToStartText.gameObject.AddComponent<TextFadeInOut>().m_fadeTime = 0.8f;
		main.m_modeText = Label("Mode", main.transform, "");
		main.m_rankContent = Go("Rank", main.transform);
		main.m_rankTexts = new[] { Label("RankName", main.m_rankContent.transform, "") };
		main.m_perfIndicator = PerformanceIndicator(main.transform);
		main.m_startInputArea = Button("StartArea", main.transform, null);
		main.m_startInputArea.AddComponent<ButtonStartGame>();
		main.m_startInputArea.GetComponent<Button>().onClick.AddListener(main.m_startInputArea.GetComponent<ButtonStartGame>().StartGame);
		Button("Pause", main.transform, ui.OpenPause);

		var buttons = Go("MainButtons", main.transform);
		main.m_mainButtons = Anim(buttons, "MainButtonsIdle");
		main.m_mainButtonsAppearClip = Clip("MainButtonsAppear", 0.3f);
		main.m_mainButtonsDisappearClip = Clip("MainButtonsDisappear", 0.3f);
		Button("Levels", buttons.transform, ui.OpenLevelSelection);
		Button("Settings", buttons.transform, ui.OpenSettings);
		main.m_noAdsButton = Button("NoAds", buttons.transform, ui.OpenIAPDialog);
		var more = Button("MoreGames", buttons.transform, ui.OpenALVORIA);
		var mainButtons = Make<MainScreenButtons>("PlatformButtons", buttons.transform);
		mainButtons.m_newSign = Button("NewSign", more.transform, mainButtons.HideNewSign);
		mainButtons.m_newSign.AddComponent<Text>().text = "NEW";
		var leaderboard = Button("Leaderboard", buttons.transform, null, false);
		var lb = leaderboard.AddComponent<GameCenterButton>();
		lb.m_type = GameCenterButton.Type.Leaderboard;
		leaderboard.GetComponent<Button>().onClick.AddListener(lb.Open);
		var achievements = Button("Achievements", buttons.transform, null, false);
		var ach = achievements.AddComponent<GameCenterButton>();
		ach.m_type = GameCenterButton.Type.Achievements;
		achievements.GetComponent<Button>().onClick.AddListener(ach.Open);
		mainButtons.m_buttonsAndroidOnly = new[] { leaderboard, achievements };
		mainButtons.m_buttonsIOSOnly = new GameObject[0];
		var rate = Button("Rate", buttons.transform, null).AddComponent<ButtonOpenUrl>();
		rate.m_iOSUrl = "itms-apps://itunes.apple.com/app/id000000000";
		rate.m_androidUrl = "market://details?id=com.example.runner";
		var audioToggle = Button("Audio", buttons.transform, null).AddComponent<AudioToggle>();
		audioToggle.m_enabledColor = Color.white;
		audioToggle.m_disabledColor = new Color(1, 1, 1, 0.3f);
		audioToggle.m_colorable = audioToggle.gameObject.AddComponent<Image>();
		audioToggle.GetComponent<Button>().onClick.AddListener(audioToggle.Toggle);

		main.m_hardSign = Button("HardSign", main.transform, null);
		var hard = main.m_hardSign.AddComponent<HardButton>();
		Anim(main.m_hardSign, "HardLaugh", 0.5f);
		hard.m_clip = Sound("laugh");
		hard.m_minDelay = 1;
		hard.m_skulls = Enumerable.Range(1, 3).Select(i =>
		{
			var skull = Go("Skull" + i, main.m_hardSign.transform, 0, 0, false);
			skull.AddComponent<Text>().text = "SKULL";
			return skull;
		}).ToArray();
		main.m_hardSign.GetComponent<Button>().onClick.AddListener(hard.Animate);
		Fill(main);

		ui.m_quitButton = Button("Quit", t, null);
		ui.m_quitButton.GetComponent<Button>().onClick.AddListener(ui.m_quitButton.AddComponent<QuitButton>().Restart);

		var settings = ui.m_settings = Make<SettingsPage>("SettingsPage", t);
		settings.m_content = Go("Content", settings.transform, 0, 0, false);
		settings.m_buttonsContent = Go("Buttons", settings.m_content.transform);
		Button("RestorePurchases", settings.m_buttonsContent.transform, settings.RestorePurchases);
		Button("DeletePlayerPrefs", settings.m_buttonsContent.transform, ui.DeletePlayerPrefs);
		Button("SettingsClose", settings.m_content.transform, settings.Close);
		settings.m_restoreContent = Go("Restoring", settings.m_content.transform);
		settings.m_restoreContent.AddComponent<Text>().text = "RESTORING...";
		settings.m_restoredContent = Go("Restored", settings.m_content.transform);
		settings.m_restoredContent.AddComponent<Text>().text = "PURCHASES RESTORED";
		settings.m_restoreFailedContent = Go("RestoreFailed", settings.m_content.transform);
		settings.m_restoreFailedContent.AddComponent<Text>().text = "NOTHING TO RESTORE";

		var exit = ui.m_exitDialog = Make<ExitDialog>("ExitDialog", t);
		exit.m_content = Go("Content", exit.transform, 0, 0, false);
		Label("Question", exit.m_content.transform, "QUIT THE GAME?");
		Button("Exit", exit.m_content.transform, exit.Exit);
		Button("Cancel", exit.m_content.transform, exit.Cancel);

		ui.m_levelSelection = LevelSelection(t, ui);

		var pause = ui.m_pausePage = Make<PausePage>("PausePage", t);
		pause.m_content = Go("Content", pause.transform, 0, 0, false);
		Label("Paused", pause.m_content.transform, "PAUSED");
		Button("Continue", pause.m_content.transform, pause.Continue);

		var iap = ui.m_iapDialog = Make<IAPDialog>("IAPDialog", t);
		iap.m_content = Go("Content", iap.transform, 0, 0, false);
		Label("Title", iap.m_content.transform, "REMOVE ADS AND UNLOCK ALL LEVELS");
		iap.m_priceText = Label("Price", iap.m_content.transform, "");
		iap.m_defaultContent = Go("Default", iap.m_content.transform);
		Button("Buy", iap.m_defaultContent.transform, iap.StartPurchase);
		Button("IAPClose", iap.m_content.transform, iap.Close);
		Fill(iap, iap.m_content.transform);

		ui.m_alvoria = Portal(t, ui);

		var ad = Make<AdPage>("AdPage", t);
		ad.m_content = Go("Content", ad.transform, 0, 0, false);
		ad.m_monkeyrama = Go("OwnGameAd1", ad.m_content.transform);
		ad.m_monkeyrama.AddComponent<Text>().text = "PLAY OUR OTHER GAME!";
		ad.m_spaceBang = Go("OwnGameAd2", ad.m_content.transform);
		ad.m_spaceBang.AddComponent<Text>().text = "TRY OUR SPACE GAME!";
		Button("AdClose", ad.m_content.transform, ad.Close);

		var over = Make<GameOverScreen>("GameOverScreen", canvas);
		over.m_endlessGameOver = EndlessScreen(over.transform, ui);
		over.m_levelGameOver = LevelScreen(over.transform, ui);
		ui.m_gameOverLevelHardScreen = over.m_levelHardGameOver = HardScreen(over.transform, ui);
		return canvas;
	}

	static PerformanceIndicator PerformanceIndicator(Transform parent)
	{
		var p = Make<PerformanceIndicator>("PerformanceIndicator", parent);
		p.m_animator = Anim(p.gameObject, "Indicator");
		p.m_perfectContent = Go("Perfect", p.transform);
		var perfect = Label("PerfectText", p.m_perfectContent.transform, "PERFECT!");
		var fade = perfect.gameObject.AddComponent<ColorFadeEffect>();
		fade.m_sprites = new SpriteRenderer[0];
		fade.m_images = new Image[0];
		fade.m_texts = new[] { perfect };
		fade.m_pingPong = true;
		fade.m_startOnEnable = true;
		p.m_tooLateContent = Go("TooLate", p.transform);
		Label("TooLateText", p.m_tooLateContent.transform, "TOO LATE!");
		p.m_tooSoonContent = Go("TooSoon", p.transform);
		Label("TooSoonText", p.m_tooSoonContent.transform, "TOO SOON!");
		p.m_failContent = Go("Fail", p.transform, 0, 0, false);
		Label("FailText", p.m_failContent.transform, "FAIL!");
		return Fill(p);
	}

	static LevelSelection LevelSelection(Transform parent, IngameUIManager ui)
	{
		var sel = Make<LevelSelection>("LevelSelection", parent);
		sel.m_levelContent = Go("Levels", sel.transform, 0, 0, false);
		var c = sel.m_levelContent.transform;
		sel.m_pointsText = Label("Trophies", c, "");
		sel.m_starsText = Label("Stars", c, "");
		sel.m_skullsText = Label("Skulls", c, "");
		Button("LevelSelectionClose", c, sel.Close);
		Button("MoreGamesFromLevels", c, sel.OpenMoreGames);
		for (int i = 0; i < 5; i++) LevelButton(c, i);

		var popup = sel.m_unlockLevelPopup = Make<UnlockLevelPopup>("UnlockLevelPopup", sel.transform);
		popup.m_content = Go("Content", popup.transform);
		Label("Title", popup.m_content.transform, "UNLOCK THIS LEVEL");
		popup.m_priceText = Label("Price", popup.m_content.transform, "");
		popup.m_defaultContent = Go("Default", popup.m_content.transform);
		Button("Video", popup.m_defaultContent.transform, popup.StartVideo);
		Button("UnlockBuy", popup.m_defaultContent.transform, popup.StartPurchase);
		Button("UnlockClose", popup.m_content.transform, popup.Close);
		Fill(popup, popup.m_content.transform);
		popup.gameObject.SetActive(false);
		return sel;
	}

	static void LevelButton(Transform parent, int i)
	{
		string scene = "Level00" + (i + 1);
		var b = Make<LevelButton>(scene, parent);
		b.m_levelName = LevelNames[i];
		b.m_scene = scene;
		b.m_unlockedFromStart = i == 0;
		b.m_unlockRequirement = s_requirements[i];
		b.m_contentLocked = Go("Locked", b.transform);
		Button(scene + "Unlock", b.m_contentLocked.transform, b.Unlock);
		b.m_requirementCountText = Label("Requirement", b.m_contentLocked.transform, "");
		b.m_contentUnlocked = Go("Unlocked", b.transform);
		var u = b.m_contentUnlocked.transform;
		Button(scene + "Infinite", u, b.LoadInfinite);
		b.m_infiniteScoreText = Label("InfiniteBest", u, "");
		Button(scene + "Stars", u, b.LoadStars);
		b.m_starsLock = Go("StarsLock", u);
		b.m_starsDescription = Anim(Go("StarsDescription", u, 0, 0, false), "Describe");
		b.m_starsDescription.gameObject.AddComponent<Text>().text = "SCORE 25 IN INFINITE TO UNLOCK";
		Button(scene + "Hard", u, b.LoadHard);
		b.m_hardText = Label("HardText", u, "HARD");
		b.m_hardLock = Go("HardLock", u);
		b.m_hardDescription = Anim(Go("HardDescription", u, 0, 0, false), "Describe");
		b.m_hardDescription.gameObject.AddComponent<Text>().text = "GET A STAR TO UNLOCK";
		b.m_stars = Slots(u, "Star");
		b.m_skulls = Slots(u, "Skull");
		b.m_deniedClip = Sound("denied");
		b.m_topic = Make<Text>("Topic", b.transform);
		Fill(b);
	}

	static UILevelStar[] Slots(Transform parent, string name)
	{
		return Enumerable.Range(1, 3).Select(i =>
		{
			var s = Make<UILevelStar>(name + i, parent);
			s.m_emptyStar = Go("Empty", s.transform);
			s.m_star = Go("Full", s.transform, 0, 0, false);
			s.m_star.AddComponent<Text>().text = name.ToUpper();
			return s;
		}).ToArray();
	}

	static ALVORIAGamePortalInitializer Portal(Transform parent, IngameUIManager ui)
	{
		var portal = Make<ALVORIAGamePortalInitializer>("Portal", parent);
		portal.m_currentGameName = GameName;
		portal.m_content = Go("Content", portal.transform, 0, 0, false);
		Label("Title", portal.m_content.transform, "MORE GAMES");
		portal.m_loading = Go("Loading", portal.m_content.transform);
		portal.m_loading.AddComponent<Text>().text = "LOADING...";
		portal.m_contentParent = Go("Items", portal.m_content.transform).transform;
		Button("CloseALVORIA", portal.m_content.transform, ui.CloseALVORIA);

		var link = Button("PortalLink", null, null);
		var pb = link.AddComponent<ALVORIAGamePortalButton>();
		pb.m_text = link.AddComponent<Text>();
		link.GetComponent<Button>().onClick.AddListener(pb.OnClick);
		var item = Make<ALVORIAGamePortalItem>("PortalItem");
		item.m_imagePlaceHolder = Make<Image>("Image", item.transform);
		item.m_description = Make<Text>("Description", item.transform);
		item.m_buttonContainer = Go("Links", item.transform).transform;
		item.m_buttonPrefab = Engine.MakeAsset(link);
		portal.m_itemPrefab = Engine.MakeAsset(item.gameObject);
		return portal;
	}

	static GameOverEndlessScreen EndlessScreen(Transform parent, IngameUIManager ui)
	{
		var s = Make<GameOverEndlessScreen>("GameOverEndless", parent);
		s.m_buttons = new[] { Button("Restart", s.transform, ui.Restart), Button("Share", s.transform, ui.Share), Button("Levels", s.transform, ui.OpenLevelSelection) };
		s.m_nextLevelButton = Button("StarsMode", s.transform, s.LoadStarsLevel, false);
		s.m_levelUpStar = Make<Image>("LevelUpStar", s.transform);
		s.m_levelUpStar.gameObject.AddComponent<ImageColorFromPalette>();
		s.m_starParent = s.m_levelUpStar.gameObject;
		var up = s.m_lvlUpScreen = Make<LevelUpScreen>("LevelUp", s.transform);
		up.m_buttonOK = Button("LevelUpOK", up.transform, up.Close);
		up.m_titleContent = Go("Title", up.transform);
		Label("NewRank", up.m_titleContent.transform, "NEW RANK");
		up.m_title = Label("RankTitle", up.m_titleContent.transform, "");
		Fill(up);
		up.gameObject.SetActive(false);
		Fill(s);
		s.gameObject.SetActive(false);
		return s;
	}

	static GameOverLevelScreen LevelScreen(Transform parent, IngameUIManager ui)
	{
		var s = Make<GameOverLevelScreen>("GameOverLevel", parent);
		s.m_restartButton = Button("Restart", s.transform, ui.Restart);
		s.m_shareButton = Button("Share", s.transform, ui.Share);
		s.m_hardButton = Button("NextLevel", s.transform, s.NextLevel);
		s.m_nextLevelText = Label("NextLevelText", s.m_hardButton.transform, "HARD");
		LevelStar Star(int i)
		{
			var star = Make<LevelStar>("LevelStar" + i, s.transform);
			star.m_starIndex = i;
			star.m_star = Go("Star", star.transform, 0, 0, false);
			star.m_star.AddComponent<Text>().text = "STAR " + i;
			star.m_scoreText = Label("Limit", star.transform, "");
			return Fill(star);
		}
		s.m_star1 = Star(1);
		s.m_star2 = Star(2);
		s.m_star3 = Star(3);
		Fill(s);
		s.gameObject.SetActive(false);
		return s;
	}

	static GameOverLevelHardScreen HardScreen(Transform parent, IngameUIManager ui)
	{
		var s = Make<GameOverLevelHardScreen>("GameOverHard", parent);
		s.m_restartButton = Button("Restart", s.transform, ui.RestartWithHardMode);
		s.m_restartButtonText = Label("RestartText", s.m_restartButton.transform, "TRY AGAIN");
		s.m_shareButton = Button("Share", s.transform, ui.Share);
		s.m_nextLevelButton = Button("NextLevelHard", s.transform, s.NextLevel, false);
		s.m_nextLevelText = Label("NextLevelText", s.m_nextLevelButton.transform, "");
		s.m_skullAnim = Anim(Go("Skull", s.transform), "SkullIdle");
		s.m_skullLaughClip = Clip("SkullLaugh", 0.5f);
		s.m_skullBreakClip = Clip("SkullBreak", 1.5f);
		s.m_skull = s.m_skullAnim.gameObject.AddComponent<Image>();
		s.m_skullBroken = Sprite("SkullBroken");
		s.m_skullBreakAudioClip = Sound("skullBreak");
		s.m_skullLaughAudioClip = Sound("skullLaugh");
		s.m_completedColor = new Color(0.5f, 0.5f, 0.5f);
		Fill(s);
		s.gameObject.SetActive(false);
		return s;
	}
}
