// The level scenes, sce1 to sce60, through the start program.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Every test enters its level through Play.Level, which opens levels 1 to N, taps play and then
/// the tile's screen point, and waits 0.1 s; the times traced below count that 0.1 s.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// GameObject.Find skips whatever Engine.IsLive rejects, and the stub's == treats a destroyed
	/// object as null, so a removed block reads as not shown.
	/// </summary>
	static bool Shown(string name) => Find(name) != null;

	[Fact]
	public void StartShowsTheLevelTheCounterTheRabbitAndTheHints()
	{
		using (Play p = Level(1))
		{
			Assert.Equal(new[] { "scene sce1", "activity StartAd 1", "sound scene loop" }, p.Lines.SkipWhile(l => l != "scene sce1").Take(3));
			Assert.Equal("nums1_1", Sprite("lnum1"));
			Assert.False(Shown("lnum2"));
			Assert.Equal("nums2_1", Sprite("Num1"));
			Assert.Equal(new[] { 70f, 70f, 70f }, new[] { Y("Main Camera"), Y("Bg"), Y("Menu") });
			Assert.InRange(Math.Abs(X("Rabbit(Clone)")), 400, 408);
			Assert.DoesNotContain(new[] { "BombAn", "DestroyAn", "TimeAn", "TotalAn", "IronAn" }, Shown);
			string[] order = { "BombAn", "DestroyAn", "TimeAn", "TotalAn" };
			// Timeline: 0.6 s here, then 1.6, 2.6, 3.6 and 4.6 s, each step showing one more hint
			// in order; IronAn is up at 4.6 s and gone by 6.6 s, and every hint is gone by 14.4 s.
			p.Do("wait 0.5");
			for (int i = 0; i < 4; i++)
			{
				p.Do("wait 1");
				Assert.Equal(order.Take(i + 1), order.Where(Shown));
			}
			Assert.True(Shown("IronAn"));
			p.Do("wait 2");
			Assert.False(Shown("IronAn"));
			p.Do("wait 7.4");
			Assert.True(Shown("TotalAn"));
			p.Do("wait 0.4");
			Assert.DoesNotContain(order, Shown);
		}
	}

	[Fact]
	public void TwoDigitLevelsAndWideScreensShowFully()
	{
		// The stub camera is 480 units tall, so a 1000x480 screen spans x from -500 to 500, and
		// Retry and Back sit 47 units in from those edges.
		using (Level(12, "--screen", "1000x480"))
		{
			Assert.Equal(new[] { "nums1_1", "nums1_2" }, new[] { Sprite("lnum1"), Sprite("lnum2") });
			Assert.Equal(-453, X("Retry"), 3);
			Assert.Equal(453, X("Back"), 3);
		}
	}

	[Fact]
	public void ATappedBlockGoesWithItsSoundParticleAndCount()
	{
		using (Play p = Level(1))
		{
			int mark = p.Lines.Count;
			p.Do("tap Wood2");
			Assert.Equal(new[] { "sound wood", "emit Wood Particle(Clone)" }, p.Since(mark));
			Assert.False(Shown("Wood2"));
			Assert.Equal("nums2_0", Sprite("Num1"));
			Assert.Equal("tap", Get<exSpriteAnimation>("tap").playing);
			Assert.Equal("Menu", Find("Wood Particle(Clone)").transform.parent.gameObject.name);
			// The counter went from 1 to 0 on Wood2 (nums2_1, then nums2_0), and after the tap on
			// Wood1 it is still 0.
			p.Do("wait 0.6", "tap Wood1");
			Assert.Equal(0, Get<CountClick>("ClickCount").mClickCount);
			Assert.False(Shown("tap"));
		}
	}

	[Fact]
	public void ABlockOffScreenCountsAsTapped()
	{
		using (Play p = Level(1))
		{
			// Moving the block to x 900 takes it off screen; a single 0.1 s step is enough for it
			// to be removed and counted.
			Find("Wood2").transform.position = new Vector3(900, 0, 300);
			p.Do("wait 0.1");
			Assert.False(Shown("Wood2"));
			Assert.Equal(0, Get<CountClick>("ClickCount").mClickCount);
		}
	}

	[Fact]
	public void AWinSavesTheTimersStarsOpensLevelsAndShowsTheResult()
	{
		using (Play p = Level(1))
		{
			// The result scene has not loaded 0.9 s after the winning tap, but it has by 1.2 s.
			p.Do("tap Wood2", "wait 0.9");
			Assert.DoesNotContain("scene Over", p.Lines);
			p.Do("wait 0.3");
			Assert.Equal(new[] { "print Game is Over:True,Reason=0", "stop scene", "activity EndAd", "scene Over" }, p.Lines.SkipWhile(l => !l.StartsWith("print")).Take(4));
			Assert.Equal(3, p.Saved("DestroyData_LD_0_Star"));
			// A win on the first level opens indices 1 to 3, while index 4 stays closed.
			Assert.Equal(new[] { 1, 1, 1 }, Enumerable.Range(1, 3).Select(i => p.Saved("DestroyData_LD_" + i + "_State")));
			Assert.Equal(0, Data.LD[4].State);
		}
	}

	[Fact]
	public void StarsFollowTheTimeTaken()
	{
		using (Play p = Level(1))
		{
			p.Do("wait 40", "tap Wood2", "wait 1.5");
			Assert.Equal(2, p.Saved("DestroyData_LD_0_Star"));
		}
	}

	[Fact]
	public void AFallingBombShakesExplodesOnTheGroundAndLosesTheLevel()
	{
		using (Play p = Level(1))
		{
			// After tapping Wood1 the bomb is shaking by 0.1 s and exploding by 0.4 s. The effects
			// and sound come by 0.9 s, and the lost game with Reason=1 comes by 1.9 s.
			p.Do("tap Wood1", "wait 0.1");
			Assert.Equal("shock", Get<exSpriteAnimation>("Bomb").playing);
			p.Do("wait 0.3");
			Assert.Equal("explode", Get<exSpriteAnimation>("Bomb").playing);
			p.Do("wait 0.5");
			Assert.Equal(new[] { "emit Bomb dust", "emit Bomb explode", "emit Bomb explode spark", "emit Bomb piece", "sound bomb" }, p.Lines.SkipWhile(l => l != "emit Bomb dust").Take(5));
			Assert.False(Shown("Bomb"));
			Assert.Null(Find("Bomb Explode").transform.parent);
			Assert.DoesNotContain("scene Over", p.Lines);
			p.Do("wait 1");
			Assert.Contains("print Game is Over:False,Reason=1", p.Lines);
			Assert.Contains("scene Over", p.Lines);
			Assert.Equal(0, p.Saved("DestroyData_LD_0_Star"));
		}
	}

	[Fact]
	public void TheTimerBarEmptiesThenEveryBombExplodesOnce()
	{
		using (Play p = Level(1))
		{
			// With the limit cut to 6 s, 2.9 s plus Level's 0.1 s is half of it, so the filler's y
			// scale is 0.5; by 6.2 s the time is up and the bomb explodes.
			Get<TimeObj>("filler").mMaxtime = 6;
			p.Do("wait 2.9");
			Assert.Equal(0.5f, Get<exSprite>("filler").scale.y, 1);
			Assert.Equal(90, Y("Timecount Fire"), 0);
			Assert.Equal(30, Y("filler"), 0);
			p.Do("wait 3.2");
			Assert.False(Shown("Timecount Fire"));
			Assert.Equal("explode", Get<exSpriteAnimation>("Bomb").playing);
			// Wood2 is moved near the explosion, so the blast has to push it to positive x.
			Find("Wood2").transform.position = new Vector3(0, -115, 300);
			p.Do("wait 1");
			Assert.True(X("Wood2") > 0, "the explosion pushes a nearby block away");
			p.Do("wait 1");
			Assert.Single(p.Lines, "sound bomb");
			Assert.Contains("scene Over", p.Lines);
		}
	}

	[Fact]
	public void TntPushesNearbyBodiesIronOnlyAnswersItsOwnTap()
	{
		using (Play p = Level(1))
		{
			p.Do("tap Tnt");
			Assert.False(Shown("Tnt"));
			Assert.True(X("Wood2") < 150);
			Assert.Equal(-100, X("Wood1"));
			int mark = p.Lines.Count;
			// Tapping screen point 400,300 prints nothing; only a tap on Iron itself brings its
			// sound and the Decline effect.
			p.Do("tap 400 300");
			Assert.Empty(p.Since(mark));
			p.Do("tap Iron");
			Assert.Equal(new[] { "sound iron", "emit Decline(Clone)" }, p.Since(mark));
			Assert.Equal("Iron", Find("Decline(Clone)").transform.parent.gameObject.name);
		}
	}

	[Fact]
	public void TheBombIdlesThenBlinksOrLooksAround()
	{
		using (Play p = Level(1))
		{
			exSpriteAnimation bomb = Get<exSpriteAnimation>("Bomb");
			List<string> clips = new List<string>();
			// 600 steps of 0.033 s cover about 19.8 s, and clips keeps only the changes of the
			// playing clip.
			for (int i = 0; i < 600; i++)
			{
				p.Do("wait 0.033");
				if (clips.LastOrDefault() != bomb.playing) clips.Add(bomb.playing);
			}
			Assert.Equal("idle", clips[0]);
			Assert.Contains(clips[1], new[] { "blink", "lookLeft", "lookRight" });
			Assert.Contains("idle", clips.Skip(1));
			Assert.All(clips, c => Assert.Contains(c, new[] { "idle", "blink", "lookLeft", "lookRight" }));
		}
	}

	[Fact]
	public void TheRabbitRunsBetweenTheEdgesOnRunFramesUntilAnExplosion()
	{
		using (Play p = Level(1))
		{
			GameObject rabbit = Find("Rabbit(Clone)");
			exSpriteAnimation anim = rabbit.GetComponent<exSpriteAnimation>();
			HashSet<string> seen = new HashSet<string>();
			float x = rabbit.transform.position.x;
			// 1500 steps cover about 49.5 s. seen pairs the clip name with whether x moved, so
			// rabbitLeftFalse is a run clip while standing still.
			for (int i = 0; i < 1500; i++)
			{
				p.Do("wait 0.033");
				float now = rabbit.transform.position.x;
				if (now != x)
				{
					Assert.StartsWith("rabbit", anim.playing);
					Assert.True(anim.GetCurFrameIndex() < 9);
				}
				Assert.InRange(now, -410, 410);
				seen.Add(anim.playing + (now != x));
				x = now;
			}
			Assert.True(seen.Contains("rabbitLeftFalse") || seen.Contains("rabbitRightFalse"));
			Assert.Contains(seen, s => s.StartsWith("eat"));
			// 0.8 s after the tap on Wood1 the bomb is exploding, and over the next 0.5 s the
			// rabbit must not move.
			p.Do("tap Wood1", "wait 0.8");
			x = rabbit.transform.position.x;
			p.Do("wait 0.5");
			Assert.Equal(x, rabbit.transform.position.x);
		}
	}

	[Fact]
	public void CloudsDriftRightAndWrapRound()
	{
		using (Play p = Level(1))
		{
			p.Do("wait 60");
			float a = X("cloud1"), b = X("cloud2");
			// After 60 s the clouds are 427 apart and within ±641; a drop of over 400 in one
			// second can only be a wrap to the left.
			Assert.Equal(427, Math.Abs(a - b), 1);
			Assert.All(new[] { a, b }, c => Assert.InRange(c, -641, 641));
			p.Do("wait 1");
			Assert.True(X("cloud1") > a || X("cloud1") < a - 400);
		}
	}

	[Fact]
	public void RetryReplaysKeepingTheEarnedStarsBackGoesToTheLevelSelect()
	{
		using (Play p = Level(1))
		{
			// The two stars set in memory are what Retry saves, so Retry writes the data as it
			// stands.
			Data.LD[0].Star = 2;
			p.Do("tap Retry");
			Assert.Equal(new[] { "print Game is Over:False,Reason=2", "stop scene", "activity EndAd", "scene sce1" }, p.Lines.SkipWhile(l => !l.StartsWith("print")).Take(4));
			Assert.Equal(2, p.Saved("DestroyData_LD_0_Star"));
			p.Do("tap Back");
			Assert.Contains("scene SelLevel", p.Lines);
		}
	}
}
