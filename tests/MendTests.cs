using UnityEngine;
using Spine;
using Xunit;

public class MendTests : SceneTest
{
	[Fact]
	public void RestartShowsEarlierMissionsCompleted()
	{
		new Scene();
		VarManager.lookup["points"].currentValue = 10;
		Mission.current.CheckRequirements();
		Restart();
		new Scene();
		Assert.True(Mission.list[0].completed);
		Assert.False(Mission.list[1].completed);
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
		Assert.Equal(new Vector3(4, 6, 0), follower.tc.position);
	}
}
