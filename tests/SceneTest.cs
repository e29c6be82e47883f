using System;
using UnityEngine;
using Spine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine, clean prefs and clean static state, then builds the
/// example's scene where it needs one.
/// </summary>
public class SceneTest
{
	public SceneTest()
	{
		PlayerPrefs.DeleteAll();
		BackBone.adsDisabled = false;
		Mission.active = true;
		Restart();
	}

	/// <summary>
	/// What a restart of the game clears: everything but the prefs.
	/// </summary>
	protected static void Restart()
	{
		Engine.Reset();
		Mission._index = -1;
		Mission.justCompleted = null;
		FadeOnImpact.list.Clear();
	}

	/// <summary>
	/// A title in the scene's "main" set, on the font at the given index.
	/// </summary>
	protected static FontChooser Chooser(int font, float characterSize, Action<FontChooser> setup)
	{
		return Scene.Spawn<FontChooser>("text", c => {
			c.gc.AddComponent<TextMesh>().font = BackBone.instance.fontSets[0].fonts[font].font;
			c.txt.characterSize = characterSize;
			c.gc.AddComponent<Renderer>();
			c.setName = "main";
			setup(c);
		});
	}

	/// <summary>
	/// Presses at the first screen x, moves through the others a frame each, then lets go.
	/// </summary>
	protected static void Drag(params float[] xs)
	{
		Input.mouseButtons[0] = true;
		foreach (float x in xs) { Input.mousePosition = new Vector3(x, 480, 0); Scene.Play(1); }
		Input.mouseButtons[0] = false;
		Scene.Play(1);
	}
}
