/*
 * Asserts the game's rules, each test starting from the base class's wipe of prefs, engine and
 * mission statics. The rules covered are: encrypted prefs refuse tampered values, requirements
 * compare and accumulate per game or session, missions advance and persist, unlocks count once,
 * the pager snaps between pages, font choosers pick and scale fonts, and settings fill from parsed
 * dictionaries. Most tests build a Scene first because Mission.list, VarManager.lookup and
 * BackBone.settings come from it. Restart followed by a new Scene models relaunching the game with
 * prefs kept.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Xunit;

/// <summary>
/// The rules and branches the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void PrefsRejectEditedUncheckedAndRetypedValues()
	{
		// A plain write over an encrypted key, a deleted companion "_checksum" key, and a changed
		// companion "_type" key must each make the value unreadable.
		EncryptedPlayerPrefs.SetInt("edited", 1);
		PlayerPrefs.SetInt("edited", 2);
		EncryptedPlayerPrefs.SetInt("unchecked", 1);
		PlayerPrefs.DeleteKey("unchecked_checksum");
		EncryptedPlayerPrefs.SetInt("retyped", 1);
		PlayerPrefs.SetString("retyped_type", "string");
		foreach (string key in new[] { "edited", "unchecked", "retyped" }) { Assert.False(EncryptedPlayerPrefs.HasKey(key)); }
		// Rejected values read back as the caller's default, here -1.
		Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("edited", -1));
		Assert.Equal(-1, EncryptedPlayerPrefs.GetInt("unchecked", -1));
		// Unlike the int, a float edited only in its fourth decimal is still accepted: GetFloat
		// returns the edited 1.2348, not the default.
		EncryptedPlayerPrefs.SetFloat("f", 1.2341f);
		PlayerPrefs.SetFloat("f", 1.2348f);
		Assert.Equal(1.2348f, EncryptedPlayerPrefs.GetFloat("f", -1));
		// Pins Md5 to a fixed 32-character lowercase hex digest.
		Assert.Equal("4a8a08f09d37b73795649038408b5f33", EncryptedPlayerPrefs.Md5("c"));
	}

	/// <summary>
	/// Points are fixed at 5, so for example "&gt;" with 4 is met and "&lt;" with 5 is not.
	/// </summary>
	[Theory]
	[InlineData(">=", 5, true), InlineData(">=", 6, false), InlineData("==", 5, true), InlineData("==", 4, false)]
	[InlineData(">", 4, true), InlineData(">", 5, false), InlineData("<", 6, true), InlineData("<", 5, false)]
	[InlineData("<=", 5, true), InlineData("<=", 4, false), InlineData("!=", 4, false)]
	public void RequirementSigns(string sign, int requirement, bool met)
	{
		new Scene();
		MissionRequirement r = Mission.list[1].requirements[0];
		r.sign = sign;
		r.requirement = requirement;
		VarManager.lookup["points"].currentValue = 5;
		Assert.Equal(met, r.Check());
	}

	[Fact]
	public void RequirementProgressAddsResetsAndStopsWithMissionsOff()
	{
		new Scene();
		MissionRequirement game = Mission.list[0].requirements[0], session = Mission.list[2].requirements[0];
		VarManager.lookup["points"].currentValue = 3;
		VarManager.lookup["perfect"].currentValue = 1;
		// Each Check adds the current value, so two checks at 3 points give 6.
		game.Check();
		game.Check();
		session.Check();
		Assert.Equal(6, game.progress);
		// Calling the mismatched start (session for game scope, play for session scope) keeps
		// progress, while the matching one clears it.
		Mission.list[0].StartSession();
		Mission.list[2].StartPlay();
		Assert.Equal(6, game.progress);
		Assert.Equal(1, session.progress);
		Mission.list[0].StartPlay();
		Mission.list[2].StartSession();
		Assert.Equal(0, game.progress);
		Assert.Equal(0, session.progress);
		// With missions off, a check adds no progress or games and stores 0 under
		// "missions_active".
		Mission.active = false;
		Mission.list[0].CheckRequirements();
		Assert.Equal(0, game.progress);
		Assert.Equal(0, Mission.list[0].games);
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("missions_active", 1));
	}

	[Fact]
	public void MissionAdvancesOnlyWhenEveryRequirementIsMet()
	{
		new Scene();
		Mission first = Mission.current;
		// Init binds the new requirement to the mission at slot 1.
		MissionRequirement perfect = new MissionRequirement { type = "perfect", sign = ">=", requirement = 1 };
		perfect.Init(first, 1);
		first.requirements = new[] { first.requirements[0], perfect };
		VarManager.lookup["points"].currentValue = 10;
		first.CheckRequirements();
		Assert.Equal(0, Mission.index);
		// Points drop to 0 yet the mission completes, so the first requirement kept the 10 it
		// accumulated before.
		VarManager.lookup["points"].currentValue = 0;
		VarManager.lookup["perfect"].currentValue = 1;
		first.CheckRequirements();
		Assert.Same(first, Mission.justCompleted);
		// A check on the next mission clears justCompleted.
		Mission.current.CheckRequirements();
		Assert.Null(Mission.justCompleted);
		// An index past the end makes current null.
		Mission.index = Mission.list.Length;
		Assert.Null(Mission.current);
	}

	[Fact]
	public void RestartShowsEarlierMissionsCompleted()
	{
		new Scene();
		VarManager.lookup["points"].currentValue = 10;
		Mission.current.CheckRequirements();
		Restart();
		new Scene();
		// Completion of mission 0 survives the restart through prefs, and mission 1 stays open.
		Assert.True(Mission.list[0].completed);
		Assert.False(Mission.list[1].completed);
	}

	[Fact]
	public void UnlocksWaitForTheirRequirementsCountOnceAndAreRestored()
	{
		new Scene();
		UnlockableItem star = BackBone.settings.unlockables[0].items[1];
		// This item needs 20 points, so 19 leaves it locked and the second check at 20 does not
		// bump the badge again.
		VarManager.lookup["points"].currentValue = 19;
		star.Check();
		Assert.False(star.unlocked);
		VarManager.lookup["points"].currentValue = 20;
		star.Check();
		star.Check();
		Assert.Equal(1, Badge.Get("unlockable_skins"));
		Restart();
		new Scene();
		Assert.True(BackBone.settings.unlockables[0].items[1].unlocked);
		Assert.Equal(1, Badge.Get("unlockable_skins"));
	}

	[Fact]
	public void PagerFlicksClampsAndIgnoresASecondFinger()
	{
		PageScroller pager = new Scene().pager;
		// A 200 px move left flips forward a page, and one right flips back.
		Drag(600, 400);
		Assert.Equal(1, pager.page);
		Drag(300, 500);
		Assert.Equal(0, pager.page);
		// Dragging past the first page overshoots to 7.5 but the page stays 0.
		Drag(0, 2000);
		Assert.Equal(7.5f, pager.position);
		Assert.Equal(0, pager.page);
		Drag(2000, 0, -2000, -4000);
		Assert.Equal(-37.5f, pager.position);
		Assert.Equal(2, pager.page);
		// A further left drag from page 2 leaves the page at 2.
		Drag(600, 0);
		Assert.Equal(2, pager.page);
		// With two touches down the pager does not start scrolling.
		Input.touchCount = 2;
		Input.mouseButtons[0] = true;
		Scene.Play(1);
		Assert.False(pager.scrolling);
	}

	[Fact]
	public void FontChoiceFallsBackTakesNumbersFontsAndScales()
	{
		Scene scene = new Scene();
		BackBone.FontSet.FontDefinition[] fonts = scene.backBone.fontSets[0].fonts;
		fonts[1].fontNumOnly = new Font { fontSize = 32, material = new Material() };
		// Font 2 at size 1 falls back to font 0 at character size 4.
		FontChooser tooLarge = Chooser(2, 1, c => { });
		FontChooser numbers = Chooser(1, 0.1f, c => c.numOnly = true);
		// The numOnly chooser on font 2 has no numbers font assigned here, so it keeps font 2.
		FontChooser noNumbersFont = Chooser(2, 0.1f, c => c.numOnly = true);
		// Doubling moves font 1 up to font 2, and below, a 0.5 fontScale moves font 1 down to font
		// 0.
		FontChooser doubled = Chooser(1, 0.1f, c => c.useDoubleSizedFonts = true);
		// A frame must run before choosers apply their font.
		Scene.Play(1);
		scene.backBone.fontScale = 0.5f;
		FontChooser scaled = Chooser(1, 0.1f, c => { });
		Scene.Play(1);
		Assert.Same(fonts[0].font, tooLarge.txt.font);
		Assert.Equal(4, tooLarge.txt.characterSize, 4);
		Assert.Same(fonts[1].fontNumOnly, numbers.txt.font);
		Assert.Same(fonts[2].font, noNumbersFont.txt.font);
		Assert.Same(fonts[2].font, doubled.txt.font);
		Assert.Same(fonts[0].font, scaled.txt.font);
	}

	class Sample : SettingsBase
	{
		[Setting("count")] public int count;
		[Setting("speed")] public float speed;
		/// <summary>
		/// Because "scale" is absent from the source, the field's default 2 stays.
		/// </summary>
		[Setting("scale")] public float scale = 2;
		[Setting("names")] public string[] names;
		[Setting("groups")] public Unlockable[] groups;
		public Sample(Dictionary<string, object> source) : base(source) { }
	}

	[Fact]
	public void SettingsFillNestedArraysStringsAndNumbers()
	{
		// Values arrive as parsed long, double and List<object>, and must convert to int, float
		// and arrays, with "rotate-player" filling rotatePlayer.
		Dictionary<string, object> item = new Dictionary<string, object> { { "name", "star" }, { "rotate-player", 90L } };
		Sample sample = new Sample(new Dictionary<string, object> {
			{ "count", 3L }, { "speed", 1.5 }, { "names", new List<object> { "a", "b" } },
			{ "groups", new List<object> { new Dictionary<string, object> { { "name", "skins" }, { "items", new List<object> { item } } } } } });
		Assert.Equal(3, sample.count);
		Assert.Equal(1.5f, sample.speed);
		Assert.Equal(2, sample.scale);
		Assert.Equal(new[] { "a", "b" }, sample.names);
		Assert.Equal("star", sample.groups[0].items[0].name);
		Assert.Equal(90, sample.groups[0].items[0].rotatePlayer);
	}
}
