// One test a job of shared/JOBS.md, then the rules they rest on, all through the start's scenes.
// The engine's state is global, so the tests of this one class run one at a time.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own temporary ranking
	/// file, not yet created, and a freshly registered scene table.
	/// </summary>
	public JobTests()
	{
		Environment.SetEnvironmentVariable("RANKING_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
		Program.Register();
	}

	static string ActiveScene()
	{
		return SceneManager.GetActiveScene().name;
	}

	static string CharText(string name)
	{
		return GameObject.Find(name).GetComponent<CharParent>().text;
	}

	// From the title into the game, up to the first board waiting for a tap.
	static void StartGame()
	{
		Engine.Play("title");
		// (160,330) is the centre of Button_Start. The 105 frames match the title's countdown from
		// pbc 105 to 0, after which the game scene loads at that frame's end.
		Engine.Click(160, 330);
		Engine.Frames(105 + 251);
	}

	// The first cell whose 3x3 flip does (or does not) turn the lower board into the target.
	static int Cell(bool solves)
	{
		// Tries cells in index order, cell c being column c%w and row c/w of a board taken as w by
		// w. Each try XORs the 3x3 block around c on a copy, clipped at the edges; for w = 3, cell
		// 0 flips cells 0, 1, 3 and 4.
		int w = Game_Main.fldw;
		for(int c=0;c<w*w;c++)
		{
			int[] f = (int[])Game_Main.fld.Clone();
			for(int y=c/w-1;y<=c/w+1;y++)
			{
				for(int x=c%w-1;x<=c%w+1;x++)
				{
					if(x >= 0 && x < w && y >= 0 && y < w){ f[y*w+x] ^= 1; }
				}
			}
			bool same = true;
			for(int i=0;i<w*w;i++){ same &= f[i] == Game_Main.fldm[i]; }
			if(same == solves){ return c; }
		}
		throw new InvalidOperationException("no such cell");
	}

	// Taps cell c of the lower board at its centre pixel, then plays the 16-frame flip.
	static void Tap(int c)
	{
		int w = Game_Main.fldw;
		// Cells are 24 pixels, with the board's left edge at 160-12w and its bottom at 136-12w;
		// for w = 4 and c = 5 the tap lands at (148, 112).
		Engine.Click(160 - 12*w + 24*(c%w) + 12, 240 - 12*w - 104 + 24*(c/w));
		Engine.Frames(16);
	}

	static bool BoardIsTarget()
	{
		for(int i=0;i<Game_Main.fldw*Game_Main.fldh;i++)
		{
			if(Game_Main.fld[i] != Game_Main.fldm[i]){ return false; }
		}
		return true;
	}

	[Fact]
	public void LogoLeadsToTitle()
	{
		Engine.Play("logo");
		Engine.Frames(239);
		Assert.Equal("logo", ActiveScene());
		Engine.Frame();
		Assert.Equal("title", ActiveScene());
	}

	[Fact]
	public void TitleStartButtonLoadsGame()
	{
		Engine.Play("title");
		Engine.Click(160, 330);
		Engine.Frames(105);
		Assert.Equal("game", ActiveScene());
	}

	[Fact]
	public void SolvedBoardScoresAndBuildsNext()
	{
		StartGame();
		Tap(Cell(true));
		Engine.Frames(65 + 11);
		Assert.Equal("001", CharText("CharParent_Score"));
		Assert.Equal(1, Game_Main.spinc);
		Assert.False(BoardIsTarget());
		// The main background's chips must equal the first 16 board entries, so it holds exactly
		// 16.
		Assert.Equal(Game_Main.fld[..16], GameObject.Find("BGParent_Main").GetComponent<BGParent>().chip);
	}

	[Fact]
	public void FiveMissesEndInGameOverAndSubmit()
	{
		StartGame();
		int[] start = (int[])Game_Main.fld.Clone();
		// A wrong tap leaves the board unsolved: afterwards Life's sprite is 32 wide, spinc stays
		// 1 and the board is back to its start.
		Tap(Cell(false));
		Engine.Frames(161);
		Assert.Equal(32f, GameObject.Find("Life").GetComponent<SpriteRenderer>().size.x);
		Assert.Equal(1, Game_Main.spinc);
		Assert.Equal(start, Game_Main.fld);
		for(int i=0;i<3;i++)
		{
			Tap(Cell(false));
			Engine.Frames(161);
		}
		Tap(Cell(false));
		Engine.Frames(146);
		Assert.Equal("GAME OVER", CharText("CharParent_CountD"));
		Engine.Frames(360);
		Assert.Equal("submit", ActiveScene());
	}

	[Fact]
	public void SubmitSendsOnceAndReturnsToTitle()
	{
		// Score is static and is set before the load, so the submit scene shows it as 012.
		Game_Main.score = 12;
		Engine.Play("submit");
		Program.Command("type bob");
		Program.Command("send");
		// The second send adds nothing, so the file ends up with a single line.
		Program.Command("send");
		Assert.Equal("あなたのスコア : 012", GameObject.Find("YourScore").GetComponent<Text>().text);
		Assert.Equal(new[]{ "12\tbob" }, File.ReadAllLines(Environment.GetEnvironmentVariable("RANKING_FILE")));
		Engine.Click(160, 100);
		Engine.Frames(105);
		Assert.Equal("title", ActiveScene());
	}

	[Fact]
	public void RankingShowsHighestFirst()
	{
		// Entries go to this test's temporary file in low-to-high order, and the ranking text must
		// list them highest first.
		QuickRanking qr = new GameObject("Saver").AddComponent<QuickRanking>();
		qr.SaveRanking("ann", 3, null);
		qr.SaveRanking("bob", 7, null);
		Engine.Play("ranking");
		Engine.Frames(47);
		Assert.Equal("SCORE RANKING", CharText("CharParent_SimpleMNC"));
		Assert.Equal("1. bob 7\n2. ann 3", GameObject.Find("Game_Ranking").GetComponent<Text>().text);
	}

	[Fact]
	public void ManualLeadsBackToTitle()
	{
		Engine.Play("manual");
		Engine.Frame();
		Assert.Equal("SIMPLE MANUAL", CharText("CharParent_SimpleMNC"));
		// The manual scene has no buttons, yet a tap at pixel (0,0) still leads back after 46
		// frames.
		Engine.Click(0, 0);
		Engine.Frames(46);
		Assert.Equal("title", ActiveScene());
	}

	[Fact]
	public void SoundTestPlaysStopsAndReturns()
	{
		// Captures what the stubs print: the bgm and se lines from AudioSource and a scene line on
		// each load.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Engine.Play("soundtest");
		AudioSource bgm = GameObject.Find("SoundManager").GetComponent<SoundManager>().bgmSource;
		Engine.Click(250, 300);
		Engine.Click(160, 300);
		Assert.True(bgm.isPlaying && bgm.loop);
		Assert.Equal("bgm0", bgm.clip.name);
		Engine.Click(70, 300);
		Engine.Click(160, 300);
		Assert.False(bgm.isPlaying);
		Engine.Click(250, 200);
		Engine.Click(160, 200);
		Assert.EndsWith("se se1\n", output.ToString());
		Engine.Click(250, 300);
		Engine.Click(160, 300);
		Engine.Click(160, 100);
		Engine.Frames(105);
		// The playing BGM is stopped before the title scene is built.
		Assert.Contains("bgm stop\nscene title\n", output.ToString());
		Assert.Equal("title", ActiveScene());
	}

	// Rules the jobs rest on.

	[Fact]
	public void BoardFollowsScoreAndIgnoresTapsOutside()
	{
		StartGame();
		// (10,470) is near the top-left corner, off the lower board, so spinc stays at 1.
		Engine.Click(10, 470);
		Engine.Frames(20);
		Assert.Equal(1, Game_Main.spinc);
		for(int i=0;i<5;i++)
		{
			Tap(Cell(true));
			Engine.Frames(65 + 11);
		}
		// After five solved boards, both the board and its display are 5 wide.
		Assert.Equal(5, Game_Main.fldw);
		Assert.Equal(5, GameObject.Find("BGParent_Main").GetComponent<BGParent>().scrw);
	}

	[Fact]
	public void SoundTestSelectionWrapsBothWays()
	{
		Engine.Play("soundtest");
		// Pressing previous on the first tracks wraps both selections to their last track.
		Engine.Click(70, 300);
		Engine.Click(70, 200);
		Assert.Equal("03", CharText("CharParent_BGMTrack"));
		Assert.Equal("06", CharText("CharParent_SETrack"));
		Engine.Click(250, 300);
		Engine.Click(250, 200);
		Assert.Equal("00", CharText("CharParent_BGMTrack"));
		Assert.Equal("00", CharText("CharParent_SETrack"));
	}

	[Fact]
	public void RankingIsEmptyWithoutFile()
	{
		// Nothing has been saved to this test's new file, so the ranking text is empty.
		Engine.Play("ranking");
		Engine.Frames(47);
		Assert.Equal("", GameObject.Find("Game_Ranking").GetComponent<Text>().text);
	}
}
