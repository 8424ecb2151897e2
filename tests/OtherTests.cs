/*
 * Tests the helpers outside the scene flow: the Google Play wrapper's connection gating, weighted
 * random picks, the QuickGizmo wire box and a tween driven by real time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class OtherTests : GameTest
{
	[Fact]
	public void GooglePlayWrapper_SendsOnlyWhenSignedIn()
	{
		Boot(2);
		// While disconnected, each wrapper call is dropped and nothing is printed.
		var stan = StanAsset.instance;
		stan.AddScore(12.5f);
		stan.IncrementAchievement("steps", 2);
		stan.UnlockFollowingAchievement("one");
		stan.CheckTimeAchievements(100);
		Assert.False(Printed("Google Play"));
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
		// Once connected, a score of 12.5 is sent as 12500 and an int score as given. Only the
		// connected increment reaches "steps", and a time of 50 unlocks one time achievement but
		// not the legendary one.
		stan.AddScore(12.5f);
		stan.AddScore("board", 7);
		stan.IncrementAchievement("steps", 2);
		stan.UnlockFollowingAchievement("one");
		stan.CheckTimeAchievements(50);
		Assert.True(Printed("score 12500 on "));
		Assert.True(Printed("score 7 on board"));
		Assert.Single(Engine.Printed, l => l.Contains("steps"));
		Assert.True(Printed("increment steps by 2"));
		Assert.True(Printed("unlock one"));
		Assert.True(Printed("unlock achievement_not_many_people_got_here"));
		Assert.False(Printed("achievement_you_are_a_legendary_mate"));
	}

	[Fact]
	public void WeightedRandom_PicksEachKeyAsOftenAsItsWeight_NeverAZeroWeight()
	{
		// Each overload runs 4000 times with weights 1:3; b/a must fall within 10% of 3, a zero
		// weight is never picked, and all-zero weights return null.
		var counts = new Dictionary<string, int> { ["a"] = 0, ["b"] = 0, ["never"] = 0 };
		var weights = new Dictionary<string, float> { ["a"] = 1, ["never"] = 0, ["b"] = 3 };
		for (int i = 0; i < 4000; i++)
		{
			counts[RandomUtils.WeightedRandom(weights)]++;
			counts[RandomUtils.WeightedRandom(new[] { "a", "never", "b" }, new[] { 1f, 0f, 3f })]++;
		}
		Assert.Equal(0, counts["never"]);
		Assert.InRange(counts["b"] / (float)counts["a"], 2.7f, 3.3f);
		Assert.Null(RandomUtils.WeightedRandom(new[] { "x" }, new[] { 0f }));
	}

	[Fact]
	public void QuickGizmo_DrawsAWireBoxWidthWide()
	{
		Boot(0);
		// The box is width units wide and one unit tall, centred on the object's y.
		var gizmo = new GameObject("gizmo").AddComponent<QuickGizmo>();
		gizmo.width = 3;
		gizmo.transform.position = new Vector3(1, 2, 0);
		Engine.Frame();
		var box = Gizmos.drawn.Single();
		Assert.Equal(3f, box.size.x);
		Assert.Equal(1f, box.size.y);
		Assert.Equal(2f, box.center.y);
	}

	[Fact]
	public void TweenTest_MovesInOneRealSecondWhileTimeIsFrozen()
	{
		Boot(0);
		// TweenTest freezes time, yet its object still moves to x = 2 over one real second: it is
		// partway after 0.5 s and at 2 after 1.05 s.
		var go = new GameObject("TweenTest");
		go.AddComponent<TweenTest>();
		Do("wait 0.5");
		Assert.Equal(0, Time.timeScale);
		Assert.InRange(go.transform.position.x, 0.1f, 1.9f);
		Do("wait 0.55");
		Assert.Equal(2f, go.transform.position.x, 3);
	}
}
