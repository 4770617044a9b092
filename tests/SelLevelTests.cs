// The level select scene, through the start program.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class SelLevelTests
{
	/// <summary>
	/// Every saved set built here ends with DestroyMapData=1, so Saved() with no arguments still
	/// holds that one entry.
	/// </summary>
	static string[] Saved(params string[] lines) => lines.Concat(new[] { "DestroyMapData=1" }).ToArray();

	[Fact]
	public void PlayShowsSixtyNumberedTilesWithTheirLocksAndStars()
	{
		// Index 0 maps to tile 1: LD_0 and LD_1 open tiles 1 and 2, LD_0's Star=2 shows on tile 1,
		// and tile 3 has no state, so it stays locked.
		using (Play p = new Play(Saved("DestroyData_LD_0_State=1", "DestroyData_LD_0_Star=2", "DestroyData_LD_1_State=1")))
		{
			p.Do("tap play", "wait 0.2");
			// Since(n) returns the log from entry n on, as the mark at Lines.Count further down
			// shows; these are the first four entries after the tap.
			Assert.Equal(new[] { "sound button", "activity EndAd", "scene SelLevel", "activity StartAd 1" }, p.Since(3).Take(4));
			// The menu music keeps playing from the menu instead of being started again.
			Assert.DoesNotContain("sound menu loop", p.Since(3));
			Assert.True(Data.isPlaying("menu"));
			GameObject[] tiles = Enumerable.Range(1, 60).Select(Tile).ToArray();
			string Look(GameObject t, string child) => t.transform.FindChild(child).gameObject.GetComponent<exSprite>().spriteName;
			Assert.Equal(new[] { "level_open", "level_open", "level_locked" }, tiles.Take(3).Select(t => t.GetComponent<exSprite>().spriteName));
			// Numbers are two zero-padded digits: open tile 2 uses nums4 sprites ("0","2") and
			// locked tile 3 uses nums5 ("0","3").
			Assert.Equal(new[] { "nums4_0", "nums4_2", "nums5_0", "nums5_3" }, new[] { Look(tiles[1], "Num1"), Look(tiles[1], "Num2"), Look(tiles[2], "Num1"), Look(tiles[2], "Num2") });
			Assert.Equal(new[] { "nums5_6", "nums5_0" }, new[] { Look(tiles[59], "Num1"), Look(tiles[59], "Num2") });
			// A tile with no saved Star entry shows star0.
			Assert.Equal(new[] { "star2", "star0" }, new[] { Look(tiles[0], "Star"), Look(tiles[1], "Star") });
			// Page 2, row 3, column 4 is level 29, one screen width right of level 14.
			Assert.Equal(854, tiles[28].transform.position.x - tiles[13].transform.position.x, 3);
			Assert.Equal(new[] { -95f, -95f }, new[] { tiles[13].transform.position.y, tiles[28].transform.position.y });
		}
	}

	[Fact]
	public void ArrowsAndSwipesTurnOnePageAndStopAtTheEnds()
	{
		using (Play p = new Play())
		{
			p.Do("tap play", "wait 0.2");
			Assert.Null(Find("LeftBut"));
			p.Do("tap RightBut", "wait 1");
			// A page is 854 wide, and pages scroll by moving ManLevel left one width per page.
			Assert.Equal(-854, X("ManLevel"));
			Assert.NotNull(Find("LeftBut"));
			p.Do("tap RightBut", "wait 1", "tap RightBut", "wait 1");
			// Sixty tiles at fifteen a page make four pages, so -3 × 854 = -2562 is the last one,
			// and it has no RightBut.
			Assert.Equal(-2562, X("ManLevel"));
			Assert.Null(Find("RightBut"));
			// A leftward swipe on the last page cannot go further.
			p.Do("swipe 600 100", "wait 1");
			Assert.Equal(-2562, X("ManLevel"));
			p.Do("swipe 300 500", "wait 1");
			// A rightward swipe turns back one page: -2562 + 854 = -1708.
			Assert.Equal(-1708, X("ManLevel"));
			p.Do("tap LeftBut", "wait 1", "tap LeftBut", "wait 1");
			Assert.Equal(0, X("ManLevel"));
			Assert.Null(Find("LeftBut"));
			p.Do("swipe 100 600", "wait 1");
			Assert.Equal(0, X("ManLevel"));
			// A 3-pixel drag is too short to turn a page.
			p.Do("swipe 400 403", "wait 1");
			Assert.Equal(0, X("ManLevel"));
			Assert.DoesNotContain(p.Lines, l => l.StartsWith("scene sce"));
		}
	}

	[Fact]
	public void ASwipeOverAnOpenTileDragsWithoutStartingIt()
	{
		using (Play p = new Play())
		{
			p.Do("tap play", "wait 0.2", "swipe 157 100 355", "wait 1");
			// A 57-pixel drag that starts over a tile still turns one page and loads no level,
			// unlike the 3-pixel one above.
			Assert.Equal(854, X("ManLevel") * -1);
			Assert.DoesNotContain(p.Lines, l => l.StartsWith("scene sce"));
		}
	}

	[Fact]
	public void TheCurrentLevelsPageOpensFirst()
	{
		// Level 16 is the first on page 2 (16–30), so the page opens at -854 with both arrows
		// shown.
		using (Play p = new Play(Saved("DestroyData_CurrentLevel=16")))
		{
			p.Do("tap play", "wait 0.2");
			Assert.Equal(-854, X("ManLevel"));
			Assert.NotNull(Find("LeftBut"));
			Assert.NotNull(Find("RightBut"));
		}
		using (Play p = new Play(Saved("DestroyData_CurrentLevel=59")))
		{
			p.Do("tap play", "wait 0.2");
			Assert.Equal(-2562, X("ManLevel"));
			Assert.Null(Find("RightBut"));
		}
	}

	[Fact]
	public void AnOpenTileStartsItsLevelALockedOneNothing()
	{
		using (Play p = new Play())
		{
			// On a fresh save, the tile at 562,355 is locked, so tapping it loads nothing.
			p.Do("tap play", "wait 0.2", "tap 562 355", "wait 0.2");
			Assert.DoesNotContain(p.Lines, l => l.StartsWith("scene sce"));
			int mark = p.Lines.Count;
			p.Do("tap 292 355");
			// The open tile stops the menu music, loads sce2 and stores CurrentLevel 1.
			Assert.Equal(new[] { "sound button", "stop menu", "activity EndAd", "scene sce2" }, p.Since(mark).Take(4));
			Assert.Equal(1, p.Saved("DestroyData_CurrentLevel"));
		}
	}

	[Fact]
	public void LoadingShowsOnceAndHidesThePages()
	{
		using (Play p = new Play())
		{
			p.Do("tap play", "wait 0.2");
			ManLevel pages = Get<ManLevel>("ManLevel");
			pages.ChangeToLoading("sce1");
			// The second call is ignored; after the delay, only sce1 loads.
			pages.ChangeToLoading("sce2");
			Assert.NotNull(Find("loading"));
			Assert.NotNull(Find("Bomb Fire"));
			Assert.All(new[] { "ManLevel", "LeftBut", "RightBut", "BackBut" }, n => Assert.Null(Find(n)));
			Assert.DoesNotContain(Engine.Live(), g => g.GetComponent<LevelObj>() != null);
			p.Do("wait 0.1");
			Assert.Contains("scene sce1", p.Lines);
			Assert.DoesNotContain("scene sce2", p.Lines);
		}
	}

	[Fact]
	public void BackReturnsToTheMenuKeepingOneDataObjectAndTheMusic()
	{
		using (Play p = new Play())
		{
			p.Do("tap play", "wait 0.2", "tap BackBut", "wait 0.2");
			// Entries from index 7 on follow the play and back taps; the menu music is logged once
			// in all, and only one data-tagged object remains.
			Assert.Equal(new[] { "sound button", "activity EndAd", "scene Menu", "activity StartAd 2" }, p.Since(7).Take(4));
			Assert.Single(p.Lines, "sound menu loop");
			Assert.Single(GameObject.FindGameObjectsWithTag("data"));
		}
	}
}
