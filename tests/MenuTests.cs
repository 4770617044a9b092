// The main menu and the Test scene, through the start program.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Each test starts the game on its own prefs file. A fresh start prints exactly three lines (the
/// menu scene, its ad and the music), so Since(3) returns only what the test's taps printed.
/// </summary>
public class MenuTests
{
	[Fact]
	public void StartFitsTheScreenMakesDataPlaysMusicAndShowsTheAd()
	{
		using (Play p = new Play())
		{
			Assert.Equal(new[] { "scene Menu", "activity StartAd 2", "sound menu loop" }, p.Lines);
			Assert.Single(GameObject.FindGameObjectsWithTag("data"));
			Assert.Equal(397, X("music"));
			Assert.Equal(100, X("play"));
			p.Do("tap play");
			Assert.Contains("activity EndAd", p.Lines);
		}
		// With the stub camera 480 units tall, 640x480 spans x from -320 to 320; the right-hand
		// buttons at 290 keep the same 30-unit margin that music at 397 keeps inside the 427
		// border.
		using (Play p = new Play(null, "--screen", "640x480"))
		{
			Assert.Equal(new[] { 290f, 290f, 290f }, new[] { X("music"), X("sound"), X("exit") });
			Assert.Equal(new[] { -7f, -7f, -7f, -290f }, new[] { X("play"), X("more"), X("Logo"), X("Share") });
		}
	}

	[Fact]
	public void FirstStartWritesDefaultsAndLaterStartsLoadThem()
	{
		using (Play p = new Play())
		{
			// An empty prefs file gets defaults: indices 0 to 2 open, index 3 closed, and the
			// DestroyMapData flag set.
			Assert.Equal(new[] { 1, 1, 1, 0 }, Enumerable.Range(0, 4).Select(i => p.Saved("DestroyData_LD_" + i + "_State")));
			Assert.Equal(1, p.Saved("DestroyMapData"));
		}
		// With DestroyMapData already set, the saved values load as they are, so index 0 stays
		// closed here.
		using (new Play(new[] { "DestroyMapData=1", "DestroyData_LD_7_State=1", "DestroyData_LD_7_Star=2", "DestroyData_CurrentLevel=7" }))
		{
			Assert.Equal(new[] { 1, 2, 0 }, new[] { Data.LD[7].State, Data.LD[7].Star, Data.LD[0].State });
			Assert.Equal(7, Data.GetCurrentLevel());
		}
	}

	[Fact]
	public void MusicTogglesAndIsKeptAcrossARestart()
	{
		using (Play p = new Play())
		{
			p.Do("tap music");
			Assert.Equal(new[] { "stop menu", "sound button" }, p.Since(3));
			Assert.Equal("music_off", Sprite("music"));
			Assert.Equal(0, p.Saved("DestroyData_Music"));
			p.Do("tap music");
			Assert.Equal("sound menu loop", p.Lines[5]);
			Assert.Equal("music_on", Sprite("music"));
			// Restart clears Lines, so the absence of the music line shows that the saved off
			// setting took effect.
			p.Do("tap music").Restart();
			Assert.DoesNotContain("sound menu loop", p.Lines);
			Assert.Equal("music_off", Sprite("music"));
			Assert.Equal("sound_on", Sprite("sound"));
		}
	}

	[Fact]
	public void SoundOffSilencesTheButtonsAndIsKept()
	{
		using (Play p = new Play())
		{
			p.Do("tap sound");
			Assert.Equal("sound_off", Sprite("sound"));
			Assert.Equal(0, p.Saved("DestroyData_Sound"));
			int mark = p.Lines.Count;
			p.Do("tap more", "tap Share", "tap play");
			// None of the three taps prints the button sound while sound is off, and the off
			// setting survives the restart.
			Assert.DoesNotContain("sound button", p.Since(mark));
			p.Restart();
			Assert.Equal("sound_off", Sprite("sound"));
			p.Do("tap sound", "tap more");
			Assert.Equal("sound button", p.Lines.Last());
		}
	}

	[Fact]
	public void MoreGamesAndShareCallTheActivityWithTheButtonSound()
	{
		using (Play p = new Play())
		{
			p.Do("tap more", "tap Share");
			Assert.Equal(new[] { "activity gaShowMoreGame", "sound button", "activity ShareApp", "sound button" }, p.Since(3));
		}
	}

	[Fact]
	public void ExitAndTheBackKeySaveEverythingThenShowTheSplash()
	{
		foreach (string exit in new[] { "tap exit", "key Escape" })
			using (Play p = new Play())
			{
				Data.LD[9].State = 1;
				Data.music = 0;
				p.Do(exit);
				Assert.Null(GameObject.FindGameObjectWithTag("data"));
				Assert.Equal(1, p.Saved("DestroyData_LD_9_State"));
				Assert.Equal(0, p.Saved("DestroyData_Music"));
				Assert.Equal("activity adsplashActivty", p.Lines.Last());
			}
	}

	[Fact]
	public void APressReleasedOffAButtonOnlyRestoresIt()
	{
		using (Play p = new Play())
		{
			foreach (string button in new[] { "play", "more", "music", "sound", "exit", "Share" })
			{
				p.Do("press " + button);
				Assert.Equal(1.1f, Get<exSprite>(button).scale.x);
				// Releasing at screen point 10,10, away from the button, only returns the scale
				// from 1.1 to 1. No button acts, so the three start lines stay the only ones.
				p.Do("release 10 10");
				Assert.Equal(1f, Get<exSprite>(button).scale.x);
			}
			Assert.Equal(new[] { "play_up", "music_on", "sound_on", "exit_up" }, new[] { Sprite("play"), Sprite("music"), Sprite("sound"), Sprite("exit") });
			Assert.Equal(3, p.Lines.Count);
		}
	}

	[Fact]
	public void LoadingASceneThatIsNotBuiltLeavesTheGameWhereItIs()
	{
		using (Play p = new Play())
		{
			Get<ButtonObj>("play").SceName = "Nowhere";
			p.Do("tap play");
			// The scene that is not built prints a no-scene line, and the menu stays loaded with
			// its buttons.
			Assert.Equal(new[] { "sound button", "no scene Nowhere" }, p.Since(3));
			Assert.Equal("Menu", p.Scene);
			Assert.NotNull(Find("play"));
		}
	}

	[Fact]
	public void GizmosDrawTheDesignBorder()
	{
		// The border is 854 by 480 at z 2, matching the ±427 edges the buttons are placed against.
		using (Play p = new Play(null, "--gizmos"))
			Assert.Equal(new[] { "gizmo -427,-240,2 427,-240,2", "gizmo 427,-240,2 427,240,2", "gizmo 427,240,2 -427,240,2", "gizmo -427,240,2 -427,-240,2" },
				p.Lines.Where(l => l.StartsWith("gizmo")).Take(4));
	}

	[Fact]
	public void TestSceneRemovesATappedBlockAndMovesByKeysAndSwipes()
	{
		using (Play p = new Play(null, "Test"))
		{
			p.Do("tap Block", "key LeftArrow");
			Assert.Null(Find("Block"));
			Assert.Equal(170, X("Mover"));
			p.Do("key RightArrow", "key RightArrow", "swipe 400 520");
			Assert.Equal(350, X("Mover"), 3);
		}
	}
}
