using UnityEngine;
using Spine;
using Xunit;

public class JobTests : SceneTest
{
	[Fact]
	public void StartLoadsSettingsVarsAndFontSets()
	{
		Scene scene = new Scene();
		Assert.Same(scene.backBone, BackBone.instance);
		Assert.Equal(new[] { "points", "perfect" }, System.Array.ConvertAll(BackBone.settings.vars, v => v.name));
		Assert.Same(BackBone.settings.vars[1], VarManager.lookup["perfect"]);
		Assert.Equal(2, Mission.list[2].id);
		Assert.Same(Mission.list[2], Mission.list[2].requirements[0].mission);
		Assert.Equal(1, BackBone.settings.unlockables[0].items[1].id);
		Assert.Same(BackBone.settings.unlockables[0], BackBone.settings.unlockables[0].items[1].unlockable);
		Assert.Same(scene.backBone.fontSets[0], BackBone.fontSetDictionary["main"]);
	}
}
