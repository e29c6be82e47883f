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
}
