// The result scene, Over, through the start program.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class OverTests
{
	/// <summary>Plays level N from the menu, wins or loses it, and waits on the result.</summary>
	static Play Over(int n, bool win, params string[] options)
	{
		// Tapping Wood2 wins and tapping Wood1 drops the bomb; 2.5 s covers both the 1.2 s win and
		// the 1.9 s loss traced in LevelTests.
		Play p = Level(n, options).Do(win ? "tap Wood2" : "tap Wood1", "wait 2.5");
		Assert.Equal("Over", p.Scene);
		return p;
	}

	static bool Shown(string name) => Find(name) != null;

	[Fact]
	public void AWinShowsTheLevelTheStarsOneByOneAndTheReward()
	{
		// 1.2 s after the winning tap the result scene has just loaded, and only the first star is
		// shown.
		using (Play p = Level(1).Do("tap Wood2", "wait 1.2"))
		{
			Assert.Equal(new[] { "scene Over", "activity StartAd 2", "sound LevelWin", "activity StartGameAd", "sound star", "emit Reward Each Star" },
				p.Lines.SkipWhile(l => l != "scene Over").Take(6));
			Assert.Equal("nums6_1", Sprite("Num1"));
			Assert.False(Shown("Num2"));
			Assert.Equal(new[] { true, false, false }, new[] { "Star1", "Star2", "Star3" }.Select(Shown));
			Assert.False(Shown("Reward(Clone)"));
			// 1.5 s later all three stars are up, each with its own reward effect, and the reward
			// halves sit at the ±427 edges.
			p.Do("wait 1.5");
			Assert.Equal(new[] { true, true, true }, new[] { "Star1", "Star2", "Star3" }.Select(Shown));
			Assert.Equal(3, p.Lines.Count(l => l == "emit Reward Each Star"));
			Assert.Equal(new[] { -427f, 427f }, new[] { X("Reward Left"), X("Reward Right") });
			Assert.Equal("sound ShotWin", p.Lines.Last());
			Assert.True(Shown("MenuNext"));
		}
	}

	[Fact]
	public void FewerStarsShowNoReward()
	{
		// A 40 s delay gives two stars: two star sounds, no third star and no reward.
		using (Play p = Level(1).Do("wait 40", "tap Wood2", "wait 4"))
		{
			Assert.Equal(2, p.Lines.Count(l => l == "sound star"));
			Assert.False(Shown("Star3"));
			Assert.False(Shown("Reward(Clone)"));
		}
	}

	[Fact]
	public void ALossShowsTheFailedTitleNoStarsAndHidesALockedNext()
	{
		// Level 12 is lost, so index 12 stays closed and the next button is hidden, leaving replay
		// and menu at ±90.
		using (Play p = Over(12, false))
		{
			Assert.Contains("sound LevelFail", p.Lines);
			Assert.DoesNotContain("sound star", p.Lines);
			Assert.Equal("lcf_txt_levelfailed", Sprite("Result"));
			Assert.Equal(new[] { "nums6_1", "nums6_2" }, new[] { Sprite("Num1"), Sprite("Num2") });
			Assert.DoesNotContain(new[] { "Star1", "Star2", "Star3", "MenuNext" }, Shown);
			Assert.Equal(new[] { 90f, -90f }, new[] { X("MenuReplay"), X("MenuBut") });
		}
		using (Over(60, true))
		{
			Assert.Equal("lcf_txt_levelclear", Sprite("Result"));
			Assert.False(Shown("MenuNext"));
			Assert.Equal(90, X("MenuReplay"));
		}
	}

	[Fact]
	public void AReplayShowsItsOwnResultAndKeepsTheBestStars()
	{
		using (Play p = Over(1, true))
		{
			// A lost replay and then a two-star replay each show their own result, while the saved
			// stars stay at the best, 3.
			p.Do("tap MenuReplay", "tap Wood1", "wait 2.5");
			Assert.Equal("lcf_txt_levelfailed", Sprite("Result"));
			Assert.Equal(3, p.Saved("DestroyData_LD_0_Star"));
			p.Do("tap MenuReplay", "wait 40", "tap Wood2", "wait 4");
			Assert.Equal(new[] { true, true, false }, new[] { "Star1", "Star2", "Star3" }.Select(Shown));
			Assert.Equal(3, p.Saved("DestroyData_LD_0_Star"));
		}
	}

	[Fact]
	public void ReplayRestartsTheLevelNextGoesOnAndIsSaved()
	{
		using (Play p = Over(1, true))
		{
			p.Do("tap MenuReplay");
			Assert.Equal("sce1", p.Scene);
			p.Do("tap Wood2", "wait 2.5", "tap MenuNext");
			Assert.Equal("sce2", p.Scene);
			// CurrentLevel is zero-based: 1 is the second level, whose digit shows 2.
			Assert.Equal(1, p.Saved("DestroyData_CurrentLevel"));
			Assert.Equal("nums1_2", Sprite("lnum1"));
		}
	}

	[Fact]
	public void MenuAsksForARatingOnEveryFourthPressUntilRated()
	{
		using (Play p = Over(1, true))
		{
			// With RateCount 0 the first press opens the rating prompt instead of leaving and
			// moves Bg to z -100. No puts Bg back at 500 and counts 1; the next press leaves and
			// counts 2.
			p.Do("tap MenuBut");
			Assert.Equal("Over", p.Scene);
			Assert.True(new[] { "Rate", "No", "Yes" }.All(Shown));
			Assert.Equal(-100, Find("Bg").transform.position.z);
			Assert.True(Get<OverObj>("Panel").bRate);
			p.Do("tap MenuReplay", "tap No");
			Assert.Equal("Over", p.Scene);
			Assert.DoesNotContain(new[] { "Rate", "No", "Yes" }, Shown);
			Assert.Equal(500, Find("Bg").transform.position.z);
			Assert.Equal(1, p.Saved("DestroyData_RateCount"));
			p.Do("tap MenuBut");
			Assert.Equal("SelLevel", p.Scene);
			Assert.Equal(2, p.Saved("DestroyData_RateCount"));
		}
		using (Play p = new Play(new[] { "DestroyMapData=1", "DestroyData_LD_0_State=1", "DestroyData_RateCount=4" }))
		{
			// Starting from RateCount 4, the game reaches the first level by tapping screen point
			// 157,355 after play. The prompt returns as it did at 0, and after Yes is saved the
			// menu button leaves directly.
			p.Do("tap play", "wait 0.2", "tap 157 355", "wait 0.2", "tap Wood2", "wait 2.5", "tap MenuBut", "tap Yes");
			Assert.Equal(new[] { "sound button", "print Go to Dis Rate0.033333335", "activity StartRateDlg 10000" }, p.Lines.TakeLast(3));
			Assert.Equal(1, p.Saved("DestroyData_bRate"));
			p.Do("tap MenuReplay", "tap Wood2", "wait 2.5", "tap MenuBut");
			Assert.Equal("SelLevel", p.Scene);
		}
	}

	[Fact]
	public void ProgressIsKeptAcrossARestart()
	{
		using (Play p = Over(1, true))
		{
			p.Do("tap MenuNext", "tap Wood2", "wait 2.5", "tap MenuBut", "tap No", "tap MenuBut", "wait 0.2", "tap BackBut", "tap sound");
			p.Restart();
			// After the restart, levels 1 and 2 hold 3 stars and the win on index 1 has opened up
			// to index 4. The two menu presses leave RateCount at 2.
			Assert.Equal(new[] { 3, 3, 0 }, Enumerable.Range(0, 3).Select(i => Data.LD[i].Star));
			Assert.Equal(new[] { 1, 1, 1, 1, 1, 0 }, Enumerable.Range(0, 6).Select(i => Data.LD[i].State));
			Assert.Equal(new[] { 1, 1, 0, 2, 0 }, new[] { Data.GetCurrentLevel(), Data.music, Data.sound, Data.RateCount, Data.bRate });
			Assert.Equal("sound_off", Sprite("sound"));
		}
	}
}
