// The start. It plays the engine's part on the stand-in in stubs/UnityEngine: it builds a scene as
// Unity would load it, plays its frames and input, and makes the calls that the game's own code,
// which is not in this project, would make.
using System;
using UnityEngine;
using Spine;

/// <summary>
/// The scene, each object set up while inactive, as its saved fields would be, then activated.
/// </summary>
public class Scene
{
	public Camera camera;
	public BackBone backBone;
	public PlayerDot player;
	public MovingDot dot;
	public FadeOnImpact background;
	public FontChooser title;
	public PageScroller pager;
	public Parallax parallax;
	public QuickAnim anim;
	public RemoveWithAds ad;
	public PlatformHider hider;
	public ParticleReactivator reactivator;

	/// <summary>
	/// BackBone is spawned before the rest so that its Awake, run when Spawn activates it, has
	/// already filled BackBone.settings, VarManager.lookup and fontSetDictionary before any later
	/// object wakes.
	/// </summary>
	public Scene()
	{
		// The stub's Camera constructor makes the first camera built Camera.main, so this one
		// becomes the camera that BaseClass.mc returns.
		camera = Spawn<Camera>("camera", c => c.orthographicSize = 5);
		// The set's three fonts, of sizes 16, 32 and 64, each get their own material and texture
		// from Font.
		backBone = Spawn<BackBone>("backbone", b => b.fontSets = new[] { new BackBone.FontSet { name = "main", fonts = new[] { Font(16), Font(32), Font(64) } } });
		player = Spawn<PlayerDot>("player", p => p.tc.position = new Vector3(0, -3, 0));
		Transform game = new GameObject("game").transform;
		// The two effects are spawned inside the dot's setup, so they are built and activated
		// while the dot itself is still inactive, with the dot's transform as their parent.
		dot = Spawn<MovingDot>("dot", d => {
			d.tc.parent = game;
			d.turn = true;
			d.rotate = 90;
			d.impact = Spawn<ParticleSystemEnabler>("impact", Effect(d.tc));
			d.impactPerfect = Spawn<ParticleSystemEnabler>("impactPerfect", Effect(d.tc));
		});
		background = Spawn<FadeOnImpact>("background", f => {
			// While the object is inactive, AddComponent does not wake what it adds; Renderer and
			// ColorFollower wake only when Spawn activates the object, in the order they were
			// added, after FadeOnImpact.
			f.gc.AddComponent<Renderer>();
			f.gc.AddComponent<ColorFollower>().color.color = new Color(0.1f, 0.1f, 0.2f);
			f.impactColor = new ColorFollower.ColorInfo { color = new Color(1, 0.5f, 0) };
		});
		title = Spawn<FontChooser>("title", t => {
			// The title starts on the smallest font of the set, size 16; txt finds the TextMesh
			// because it was added on the line before.
			t.gc.AddComponent<TextMesh>().font = backBone.fontSets[0].fonts[0].font;
			t.txt.characterSize = 0.2f;
			t.gc.AddComponent<Renderer>();
			t.setName = "main";
			t.pointFiltering = true;
			t.move = true;
			// This position lies between pixels: on a 640 by 960 screen with orthographicSize 5 it
			// maps to screen point (331.81, 705.12).
			t.tc.position = new Vector3(0.123f, 2.345f, 0);
		});
		pager = Spawn<PageScroller>("pager", p => {
			p.dots = new ColorFollower[3];
			// These dots get no Renderer, so ColorFollower.Update finds rc null and never writes
			// their colour anywhere; only the colour value itself changes.
			for (int i = 0; i < 3; i++) { p.dots[i] = Spawn<ColorFollower>("dot" + i, c => { }); }
			p.dotActive = new ColorFollower.ColorInfo { color = Color.white };
			p.dotInactive = new ColorFollower.ColorInfo { color = new Color(1, 1, 1, 0.3f) };
		});
		parallax = Spawn<Parallax>("parallax", p => p.scale = new Vector2(0.5f, 0));
		anim = Spawn<QuickAnim>("anim", a => { });
		ad = Spawn<RemoveWithAds>("ad", a => { });
		hider = Spawn<PlatformHider>("hider", h => h.hideOnAndroid = true);
		reactivator = Spawn<ParticleReactivator>("reactivator", r => r.gc.AddComponent<ParticleSystem>());
	}

	/// <summary>
	/// The object stays inactive while setup runs, so setup's values are in place before Awake and
	/// OnEnable, as saved fields would be. If setup throws, the object is left inactive but still
	/// registered with the engine.
	/// </summary>
	public static T Spawn<T>(string name, Action<T> setup) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T component = go.AddComponent<T>();
		setup(component);
		go.SetActive(true);
		return component;
	}

	/// <summary>
	/// Each font gets its own Material and Texture, so setting the filter mode on one font leaves
	/// the others as they are; the stub texture starts at Bilinear.
	/// </summary>
	static BackBone.FontSet.FontDefinition Font(int size)
	{
		return new BackBone.FontSet.FontDefinition { size = size, font = new Font { fontSize = size, material = new Material { mainTexture = new Texture() } } };
	}

	static Action<ParticleSystemEnabler> Effect(Transform parent)
	{
		return e => { e.gc.AddComponent<ParticleSystem>(); e.tc.parent = parent; };
	}

	/// <summary>
	/// Plays frames of the given length, as the engine would.
	/// </summary>
	public static void Play(int frames, float deltaTime = 0.02f)
	{
		// The default of ten frames of 0.02 seconds advances Time.time by 0.2.
		for (int i = 0; i < frames; i++) { Engine.Frame(deltaTime); }
	}
}

public static class Program
{
	public static void Main()
	{
		Scene scene = new Scene();
		// These first frames run every component's Start and its first Updates before any input is
		// given.
		Scene.Play(10);

		// A finger flicks the pager less than half a page to the left, then lets go: it moves one page.
		Input.mouseButtons[0] = true;
		Input.mousePosition = new Vector3(600, 480, 0);
		// The finger moves through x = 600, 530, ..., 40, one step per frame, nine frames and 560
		// pixels in all.
		for (int x = 600; x >= 40; x -= 70) { Input.mousePosition.x = x; Scene.Play(1); }
		Input.mouseButtons[0] = false;
		Scene.Play(60);
		// The page is read before SetPage changes it, so the printout can show both values.
		int dragged = scene.pager.page;
		// The stub passes the string "2" as the argument to a method named SetPage on every
		// component that has one, private ones included.
		scene.pager.gameObject.SendMessage("SetPage", "2");
		Scene.Play(60);

		// The camera climbs while the game is played.
		scene.camera.transform.position = new Vector3(2, 6, 0);
		Mission mission = Mission.current;
		mission.StartSession();
		mission.StartPlay();
		// The indexer throws if settings.json defines no var with this name.
		VarManager.lookup["points"].currentValue = 25;
		VarManager.lookup["perfect"].currentValue = 1;
		scene.dot.Reposition(true);
		FadeOnImpact.Impact(false);
		// The colour is captured straight after the impact, before any frame can ease it back, and
		// printed later next to the renderer's current colour.
		Color flash = scene.background.cf.color.color;
		mission.CheckRequirements();
		foreach (UnlockableItem item in BackBone.settings.unlockables[0].items) { item.Check(); }
		Scene.Play(30);

		Console.WriteLine("settings: " + BackBone.settings.vars.Length + " vars, " + Mission.list.Length + " missions, " + BackBone.settings.unlockables.Length + " unlockable group; font sets: " + string.Join(", ", BackBone.fontSetDictionary.Keys));
		Console.WriteLine("moving dot: position " + scene.dot.tc.position + ", yPos " + scene.dot.yPos + " (player at " + scene.player.tc.position.y + "), speed " + scene.dot.speed.ToString("F2") + ", scale x " + scene.dot.tc.localScale.x + ", angle " + scene.dot.tc.eulerAngles.z.ToString("F1"));
		Console.WriteLine("impact effects: perfect " + (scene.dot.impactPerfect.gc.activeSelf ? "shown" : "hidden") + " at " + scene.dot.impactPerfect.tc.position + ", playing " + scene.dot.impactPerfect.pc.isPlaying + "; plain " + (scene.dot.impact.gc.activeSelf ? "shown" : "hidden") + "; both under " + scene.dot.impact.tc.parent.gameObject.name);
		Console.WriteLine("background: flashed to " + flash + ", now " + scene.background.rc.material.color);
		Console.WriteLine("title: font size " + scene.title.txt.font.fontSize + ", characterSize " + scene.title.txt.characterSize.ToString("F3") + ", filter " + scene.title.txt.font.material.mainTexture.filterMode + ", snapped to " + scene.title.tc.position);
		Console.WriteLine("pager: page " + dragged + " after the drag, " + scene.pager.page + " after SetPage, x " + scene.pager.tc.position.x.ToString("F2") + ", dots " + string.Join(" ", Array.ConvertAll(scene.pager.dots, d => d.color.color.a.ToString("F2"))));
		Console.WriteLine("parallax: at " + scene.parallax.tc.position + " with the camera at " + scene.camera.transform.position);
		Console.WriteLine("anim: scale " + scene.anim.tc.localScale + ", angle " + scene.anim.tc.eulerAngles.z.ToString("F2"));
		Console.WriteLine("ad: " + (scene.ad.gc.activeSelf ? "shown" : "hidden") + "; hider: " + (scene.hider.gc.activeSelf ? "shown" : "hidden") + "; reactivator: emitting " + scene.reactivator.pc.enableEmission);
		Console.WriteLine("missions: index " + Mission.index + ", just completed \"" + (Mission.justCompleted == null ? "none" : Mission.justCompleted.description) + "\" in " + mission.games + " game, current \"" + Mission.current.description + "\"");
		Console.WriteLine("unlockables: " + string.Join(", ", Array.ConvertAll(BackBone.settings.unlockables[0].items, i => i.name + (i.unlocked ? " unlocked" : " locked"))) + "; badge unlockable_skins " + Badge.Get("unlockable_skins"));
	}
}
