using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game and the engine keep static state (Timer's list, the scene), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	[Fact]
	public void timerRunsItsCallbackOnceItsTimeHasPassed()
	{
		List<string> ran = new List<string>();
		Timer.Start();
		Timer.Create(1f, delegate { ran.Add("one"); Timer.Create(0, delegate { ran.Add("added"); }); });
		Timer.UpdateAll(0.6f);
		Assert.Empty(ran);
		Timer.UpdateAll(0.6f);
		// A timer that a callback adds joins the list and is ticked in the same pass.
		Assert.Equal(new[] { "one", "added" }, ran);
		Timer.UpdateAll(5f);
		Assert.Equal(2, ran.Count);

		Timer.Create(1f, delegate { ran.Add("dropped"); });
		Timer.Start();
		Timer.UpdateAll(5f);
		Assert.Equal(2, ran.Count);
	}

	[Fact]
	public void rotatePointAroundPivotTurnsByYaw()
	{
		Assert.True(near(new Vector3(0, 0, -1), Level.RotatePointAroundPivot(new Vector3(1, 0, 0), Vector3.zero, new Vector3(0, 90, 0))));
		Assert.True(near(new Vector3(2, 5, 3), Level.RotatePointAroundPivot(new Vector3(2, 5, 1), new Vector3(2, 5, 2), new Vector3(0, 180, 0))));
	}

	internal static bool near(Vector3 a, Vector3 b, float within = 0.01f)
	{
		return System.Math.Abs(a.x - b.x) < within && System.Math.Abs(a.y - b.y) < within && System.Math.Abs(a.z - b.z) < within;
	}
}
