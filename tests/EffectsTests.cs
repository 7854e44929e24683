using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	[Fact]
	public void HeroAnimatesStepsAndItsEyesFadeAfterDeath()
	{
		Launch("Level001Endless");
		var anim = Character.Instance.GetComponentInChildren<CharAnimController>().m_animator;
		Assert.True(anim["idle"].enabled);
		StartRun();
		Assert.True(anim["run"].enabled);
		var gravel = Character.Instance.GetComponentInChildren<AnimationEvents>().m_gravelParticle;
		Until(() => gravel.isPlaying, 1);
		Assert.Equal(PaletteController.Instance.m_currentPalette.GroundColor, gravel.main.startColor);
		// A pickup less than 0.2 units ahead makes the tap an action; any one of the four action
		// clips is accepted.
		Until(() => NextPickup < 0.2f);
		Host.Tap();
		Assert.Contains(new[] { "clipJump", "clipAttack", "clipFlip", "clipAttackAir" }, n => anim[n].enabled);
		Until(() => anim["clipLand"].enabled, 3);
		Assert.Contains("sound: land", Output);
		Until(() => GameManager.Instance.State == GameState.GameOver, 10);
		Assert.True(anim["clipDeath"].enabled);
		var eye = Character.Instance.m_eyes.m_eyes[0];
		// At 2.9 seconds after game over the eyes are still at full alpha; at 5.9 seconds they are
		// fully faded and their first particle system has stopped.
		Host.Wait(2.9f);
		Assert.Equal(1, eye.color.a, 2);
		Host.Wait(3);
		Assert.Equal(0, eye.color.a, 2);
		Assert.False(Character.Instance.m_eyes.m_particles[0].isPlaying);
	}

	[Fact]
	public void PickupParticlesTakeThePaletteColourAndAreRemovedWhenDone()
	{
		Launch("Level001Endless");
		StartRun();
		Until(() => NextPickup < 0.2f);
		Host.Tap();
		// Two frames give the pickup time to register. Single then requires exactly one particle
		// effect, so only one pickup was taken.
		Host.Frames(2);
		Assert.True(PerformanceIndicator.Instance.m_animator["perfectComboClip"].enabled);
		var particle = Object.FindObjectsOfType<CollectibleParticleEffect>().Single();
		Assert.Equal(CollectibleParticleEffect.MyColor.Perfect, particle.m_color);
		Assert.Equal(PaletteController.Instance.m_currentPalette.CollectiblePerfectColor, particle.GetComponent<ParticleSystem>().main.startColor);
		Host.Wait(0.5f);
		Assert.InRange(Object.FindObjectOfType<ColorFadeEffect>().m_texts[0].color.g, 0.2f, 0.8f);
		Host.Wait(0.5f);
		// About one second after the pickup, the particle effect must test false, that is, it has
		// been destroyed.
		Assert.False(particle);
	}

	[Fact]
	public void FadesOffsetsAndTheOneTimeNewSign()
	{
		Launch("Level001Endless");
		Assert.True(Shown("NewSign"));
		var tap = Object.FindObjectOfType<TextFadeInOut>().GetComponent<UnityEngine.UI.Text>();
		Host.Wait(0.4f);
		Assert.InRange(tap.color.a, 0.3f, 0.9f);
		var flag = Object.FindObjectOfType<AnimationStartTimeOffset>().GetComponent<Animation>()["FlagWave"];
		Assert.InRange(flag.speed, 0.8f, 1.2f);
		// The flag's speed must differ from exactly 1 and its time must be past zero, so the
		// offset was applied to both.
		Assert.NotEqual(1, flag.speed);
		Assert.InRange(flag.time, 0.001f, flag.length);
		Assert.True(Shown("Leaderboard"));
		Host.Click("NewSign");
		Assert.False(Shown("NewSign"));

		// The second boot, on the iPhone platform, catches the loading image mid-fade at 0.25
		// seconds. In the level that follows, neither the clicked new sign nor the leaderboard may
		// show.
		SaveData.SavePreviousLevelData("INFINITE: The Escape", "Level001Endless", SaveData.SavedLevelData.Mode.Infinite);
		Boot(RuntimePlatform.IPhonePlayer);
		Until(() => Shown("LoadingScreen"), 1);
		var image = Object.FindObjectOfType<LoadingScreen>().m_image;
		Host.Wait(0.25f);
		Assert.InRange(image.color.a, 0.3f, 0.7f);
		Until(() => Engine.ActiveScene == "Level001Endless", 1);
		Host.Wait(0.3f);
		Assert.False(Shown("NewSign"));
		Assert.False(Shown("Leaderboard"));
	}

	[Fact]
	public void EditorToolsStepAsideInPlay()
	{
		Launch("Level001Endless");
		Host.Wait(0.1f);
		Assert.Empty(Object.FindObjectsOfType<RenderTrajectory>());
		Assert.All(Object.FindObjectsOfType<Collectible>(), c => Assert.Null(c.GetComponent<LineRenderer>()));
		var baked = Object.FindObjectOfType<Puppet2D_Bakedmesh>();
		var vertices = baked.skin.sharedMesh.vertices;
		Assert.Equal(vertices[2], baked.transform.GetChild(2).localPosition);
		var ffd = baked.GetComponent<Puppet2D_FFDStoreData>();
		// Two frames after one control is destroyed, the stored list must hold two entries.
		Object.Destroy(ffd.FFDCtrls[1].gameObject);
		Host.Frames(2);
		Assert.Equal(2, ffd.FFDCtrls.Count);
	}
}
