using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Part1Tests
{
	[Fact]
	public void FireTakesFiveHealthAFrameWithinReach()
	{
		Engine.Reset();
		var player = new GameObject("Third Person Control (Green)");
		player.AddComponent<PlayerHealthGreen>();
		var fire = new GameObject("Fire").AddComponent<HealthDownFire>();
		fire.player = player;
		fire.transform.position = new Vector3(1.5f, 0, 0);
		Engine.Run(1);
		Assert.Equal(1000 - 30 * 5, PlayerHealthGreen.myHealth);
		player.transform.position = new Vector3(4, 0, 0);
		Engine.Step();
		Assert.Equal(850, PlayerHealthGreen.myHealth);
	}
}
