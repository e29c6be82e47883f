using UnityEngine;
using Spine;
using Xunit;

/// <summary>
/// One test for each thing the scripts do: prefs, start, missions, unlockables, then the components.
/// </summary>
public class JobTests : SceneTest
{
	[Fact]
	public void PrefsReadBackAndRejectPlainEdits()
	{
		EncryptedPlayerPrefs.SetInt("i", 7);
		EncryptedPlayerPrefs.SetFloat("f", 1.5f);
		EncryptedPlayerPrefs.SetString("s", "x");
		Assert.Equal(7, EncryptedPlayerPrefs.GetInt("i"));
		Assert.Equal(1.5f, EncryptedPlayerPrefs.GetFloat("f"));
		Assert.Equal("x", EncryptedPlayerPrefs.GetString("s", "none"));
		Assert.True(EncryptedPlayerPrefs.HasKey("s"));
		// A plain PlayerPrefs write over the same key is expected to make the encrypted read fall
		// back to its default (3) and HasKey report false.
		PlayerPrefs.SetInt("i", 8);
		Assert.Equal(3, EncryptedPlayerPrefs.GetInt("i", 3));
		Assert.False(EncryptedPlayerPrefs.HasKey("i"));
		EncryptedPlayerPrefs.DeleteKey("s");
		// Deleting one encrypted key is expected to remove its companion entries too, so none of
		// the four raw keys remains.
		foreach (string key in new[] { "s", "s_checksum", "s_used_key", "s_type" }) { Assert.False(PlayerPrefs.HasKey(key)); }
	}

	[Fact]
	public void StartLoadsSettingsVarsAndFontSets()
	{
		Scene scene = new Scene();
		Assert.Same(scene.backBone, BackBone.instance);
		Assert.Equal(new[] { "points", "perfect" }, System.Array.ConvertAll(BackBone.settings.vars, v => v.name));
		Assert.Same(BackBone.settings.vars[1], VarManager.lookup["perfect"]);
		// Each mission's id is expected to equal its index, and each requirement and unlockable
		// item is expected to point back to its owner.
		Assert.Equal(2, Mission.list[2].id);
		Assert.Same(Mission.list[2], Mission.list[2].requirements[0].mission);
		Assert.Equal(1, BackBone.settings.unlockables[0].items[1].id);
		Assert.Same(BackBone.settings.unlockables[0], BackBone.settings.unlockables[0].items[1].unlockable);
		Assert.Same(scene.backBone.fontSets[0], BackBone.fontSetDictionary["main"]);
	}

	[Fact]
	public void MissionChecksAddProgressAndAdvanceTheStoredIndex()
	{
		new Scene();
		Mission mission = Mission.current;
		mission.StartSession();
		mission.StartPlay();
		VarManager.lookup["points"].currentValue = 6;
		mission.CheckRequirements();
		// The first check leaves 6 points of progress without completing; the second check adds 4
		// more, and only then is the mission expected to be reported as completed.
		Assert.Equal(6, mission.requirements[0].progress);
		Assert.Null(Mission.justCompleted);
		VarManager.lookup["points"].currentValue = 4;
		mission.CheckRequirements(false);
		Assert.Same(mission, Mission.justCompleted);
		Assert.Equal(1, mission.games);
		Assert.Same(Mission.list[1], Mission.current);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("mission_index"));
	}

	[Fact]
	public void UnlockablesComeFromSettingsOrAutoUnlockRaisingTheBadge()
	{
		new Scene();
		UnlockableItem[] items = BackBone.settings.unlockables[0].items;
		Assert.True(items[0].unlocked);
		Assert.False(items[1].unlocked);
		VarManager.lookup["points"].currentValue = 20;
		items[1].Check();
		Assert.True(items[1].unlocked);
		Assert.Equal(1, Badge.Get("unlockable_skins"));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("unlockable_0_1"));
	}

	[Fact]
	public void ImpactFlashesFittingInstancesThenEasesBack()
	{
		Scene scene = new Scene();
		FadeOnImpact deathOnly = Scene.Spawn<FadeOnImpact>("deathOnly", f => { f.gc.AddComponent<ColorFollower>(); f.pointImpact = false; });
		Color start = scene.background.cf.color.color;
		FadeOnImpact.Impact(false);
		Assert.Equal(scene.background.impactColor.color, scene.background.cf.color.color);
		Assert.Equal(Color.white, deathOnly.cf.color.color);
		Scene.Play(1, 0.1f);
		// With a start red of 0.1, one 0.1-second frame is expected to give 1 + (0.1 - 1) * 0.3 =
		// 0.73.
		Assert.Equal(1 + (start.r - 1) * 0.3f, scene.background.rc.material.color.r, 4);
		// A one-second frame is expected to land exactly on the start colour; ColorInfo.Lerp
		// copies the target colour whenever t is 1 or more.
		Scene.Play(1, 1);
		Assert.Equal(start, scene.background.rc.material.color);
		// The stub's Destroy sends OnDestroy at once, so the list is expected to lose this
		// instance before any further frame.
		Object.Destroy(scene.background.gameObject);
		Assert.DoesNotContain(scene.background, FadeOnImpact.list);
	}

	[Fact]
	public void MovingDotSwingsFacesSpinsAndRepositions()
	{
		Scene scene = new Scene();
		MovingDot dot = scene.dot;
		Assert.InRange(dot.speed, 1.5f, 2);
		foreach (BaseClass effect in new[] { dot.impact, dot.impactPerfect }) { Assert.False(effect.gc.activeSelf); Assert.Same(dot.tc.parent, effect.tc.parent); }
		Scene.Play(1);
		Assert.Equal(5 * Mathf.Sin(Time.time * dot.speed), dot.tc.position.x, 4);
		Assert.Equal(-1, dot.tc.localScale.x);
		// At 90 degrees a second, one 0.02-second frame gives 1.8 degrees.
		Assert.Equal(90 * 0.02f, dot.tc.eulerAngles.z, 4);
		Vector3 before = dot.tc.position;
		dot.Reposition(false);
		Assert.True(dot.impact.gc.activeSelf && dot.impact.pc.isPlaying);
		Assert.False(dot.impactPerfect.gc.activeSelf);
		Assert.Equal(before, dot.impact.tc.position);
		Assert.InRange(dot.yPos - scene.player.tc.position.y, 4, 9);
		Assert.Equal(before.y + 20, dot.tc.position.y);
		Scene.Play(1);
		// One 0.02-second frame is expected to close 16% of the gap between the raised position
		// and yPos.
		Assert.Equal(Mathf.Lerp(before.y + 20, dot.yPos, 0.16f), dot.tc.position.y, 3);
	}

	[Fact]
	public void EffectIsClearedAndReplayedOnEnable()
	{
		ParticleSystemEnabler effect = Scene.Spawn<ParticleSystemEnabler>("effect", e => e.gc.AddComponent<ParticleSystem>());
		effect.pc.Emit(5);
		effect.gc.SetActive(false);
		effect.gc.SetActive(true);
		Assert.Equal(0, effect.pc.particleCount);
		Assert.True(effect.pc.isPlaying);
	}

	[Fact]
	public void ReactivatorEmitsOnlyWhileEnabled()
	{
		ParticleReactivator reactivator = new Scene().reactivator;
		reactivator.pc.Emit(3);
		reactivator.gc.SetActive(false);
		Assert.False(reactivator.pc.enableEmission);
		reactivator.gc.SetActive(true);
		Assert.True(reactivator.pc.enableEmission);
		Assert.Equal(0, reactivator.pc.particleCount);
	}

	[Fact]
	public void FontChooserTakesTheFittingFontAndKeepsTheTextSize()
	{
		Scene scene = new Scene();
		FontChooser chooser = Chooser(0, 0.2f, c => { c.pointFiltering = true; c.move = true; c.tc.position = new Vector3(0.123f, 2.345f, 0); });
		Scene.Play(1);
		Assert.Same(scene.backBone.fontSets[0].fonts[1].font, chooser.txt.font);
		// The font that is twice the size is expected to halve characterSize, so 0.2 * 16 / 32 =
		// 0.1 and the text keeps its size.
		Assert.Equal(0.1f, chooser.txt.characterSize, 5);
		Assert.Same(chooser.txt.font.material, chooser.rc.material);
		Assert.Equal(FilterMode.Point, chooser.txt.font.material.mainTexture.filterMode);
		// With orthographicSize 5 on a screen 960 pixels high, one world unit is 96 pixels, so
		// 0.123 maps to 331.81 and 2.345 maps to 705.12; the assertions expect those values
		// snapped to 332 and 705.
		Assert.Equal(332, Camera.main.WorldToScreenPoint(chooser.tc.position).x, 3);
		Assert.Equal(705, Camera.main.WorldToScreenPoint(chooser.tc.position).y, 3);
		Assert.False(chooser.move);
	}

	[Fact]
	public void PagerDragsSnapsEasesDotsAndJumps()
	{
		PageScroller pager = new Scene().pager;
		Drag(600, 300, -300);
		Assert.Equal(1, pager.page);
		Scene.Play(100);
		// Page 1 is expected to rest at x -15 and page 2 at x -30, so pages are 15 units apart.
		Assert.Equal(-15, pager.tc.position.x, 2);
		Assert.Equal(1, pager.dots[1].color.color.a, 2);
		// An active dot is expected to reach alpha 1 and an inactive one the 0.3 of the scene's
		// dotInactive colour.
		Assert.Equal(0.3f, pager.dots[2].color.color.a, 2);
		pager.gameObject.SendMessage("SetPage", "2");
		Assert.Equal(2, pager.page);
		pager.gameObject.SetActive(false);
		Assert.Equal(-30, pager.tc.position.x);
	}

	[Fact]
	public void ParallaxScaleZeroMovesWithTheCameraAndOneStaysInTheWorld()
	{
		Scene scene = new Scene();
		Parallax still = Scene.Spawn<Parallax>("still", p => { p.scale = new Vector2(1, 1); p.tc.position = new Vector3(1, 2, 0); });
		Parallax follower = Scene.Spawn<Parallax>("follower", p => { p.scale = new Vector2(0, 0); p.tc.position = new Vector3(1, 2, 0); });
		Scene.Play(1);
		scene.camera.transform.position = new Vector3(3, 4, 0);
		Scene.Play(1);
		Assert.Equal(new Vector3(1, 2, 0), still.tc.position);
		// A scale of 0 is expected to carry the full camera move, so (1, 2) + (3, 4) = (4, 6); a
		// scale of 1 stays put.
		Assert.Equal(new Vector3(4, 6, 0), follower.tc.position);
	}

	[Fact]
	public void PlatformHiderHidesOnlyOnItsPlatform()
	{
		Assert.False(new Scene().hider.gc.activeSelf);
		// The scene's hider, set for Android, is expected to be hidden here, while a hider set
		// only for iOS stays shown.
		Assert.True(Scene.Spawn<PlatformHider>("iOS only", h => h.hideOniOS = true).gc.activeSelf);
	}

	[Fact]
	public void QuickAnimPopsAfterATenthThenEasesBack()
	{
		QuickAnim anim = new Scene().anim;
		Scene.Play(1, 0.05f);
		Assert.Equal(Vector3.one, anim.tc.localScale);
		Scene.Play(1, 0.05f);
		// The pop is expected only on the second 0.05-second frame, once 0.1 seconds have passed.
		Assert.Equal(new Vector3(1.5f, 1.5f, 1), anim.tc.localScale);
		Assert.Equal(20, anim.tc.eulerAngles.z);
		Scene.Play(1, 0.05f);
		// One 0.05-second frame is expected to ease the scale from 1.5 a quarter of the way back
		// to 1, giving 1.375.
		Assert.Equal(1.375f, anim.tc.localScale.x, 4);
		Scene.Play(1, 1);
		Assert.Equal(Vector3.one, anim.tc.localScale);
		Assert.Equal(Vector3.zero, anim.tc.eulerAngles);
	}

	[Fact]
	public void AdsStayUnlessATestPaysThenTheyHide()
	{
		Scene scene = new Scene();
		Scene.Play(2);
		Assert.True(scene.ad.gc.activeSelf);
		BackBone.adsDisabled = true;
		// Once adsDisabled is set, a newly spawned ad is expected to be hidden at once and the
		// existing one after its next frame.
		Assert.False(Scene.Spawn<RemoveWithAds>("new ad", a => { }).gc.activeSelf);
		Scene.Play(1);
		Assert.False(scene.ad.gc.activeSelf);
	}
}
