using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a level in the host from typed lines, as a player would, and reads the scene.</summary>
public class JobTests
{
	readonly List<string> log = new List<string>();

	void Play(int level, params string[] lines)
	{
		Engine.log = log.Add;
		Host.Start(level);
		Run(lines);
	}

	static void Run(params string[] lines)
	{
		foreach (var line in lines) Host.Run(line);
	}

	static Transform Of(string name) => GameObject.Find(name).transform;

	[Fact]
	public void D2_arrows_drive_between_0_and_the_limit_and_release_stops()
	{
		Play(3, "send right OnMouseDown", "hold", "wait 1");
		Assert.InRange(Of("cam").position.x, 2.0f, 2.3f);
		Assert.NotEqual(0, Of("t_tyre_1").eulerAngles.z);
		Assert.Equal(0.5f, Of("ind1").localScale.x);
		Run("wait 3");
		Assert.Equal(8, Of("cam").position.x);
		Run("send left OnMouseDown", "wait 1");
		Assert.InRange(Of("cam").position.x, 5.7f, 6);
		Run("release", "wait 0.02");
		float x = Of("cam").position.x, tyre = Of("t_tyre_1").eulerAngles.z;
		Run("wait 1", "hold", "wait 1");
		Assert.Equal(x, Of("cam").position.x);
		Assert.Equal(tyre, Of("t_tyre_1").eulerAngles.z);
		Assert.Equal("Arrow-", GameManager.Instance.arrowName);
	}
}
