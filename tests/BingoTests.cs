// Plays Bingo through the example host's scene and frames, as a player does, and checks what the player
// sees and hears: texts, screens, daubs, balls and the stand-in's console lines.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BingoTests : IDisposable
{
	/// <summary>
	/// Kept so Dispose can restore it; xUnit builds a new instance for each test, so each test gets
	/// its own Host and capture.
	/// </summary>
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();
	private readonly Host host;

	public BingoTests()
	{
		// Redirected before the Host is built, so everything the scene prints lands in output;
		// parallelization is off because the console and the scene are shared statics.
		Console.SetOut(this.output);
		// Its LoadScene destroys the previous test's objects, but PlayerPrefs is static and keeps
		// values from earlier tests.
		this.host = new Host();
	}

	public void Dispose() => Console.SetOut(this.console);

	/// <summary>Runs the commands and returns what they printed.</summary>
	private string Do(params string[] commands)
	{
		// Cleared first so the result holds only these commands' output.
		this.output.GetStringBuilder().Clear();
		Array.ForEach(commands, this.host.Run);
		return this.output.ToString();
	}

	private static string Text(string name) => Host.Text(GameObject.Find(name));

	private static bool Daubed(string name) => Host.Daubed(GameObject.Find(name));

	private void WaitUntilAllCalled()
	{
		// At most 8000 frames of 0.02 s, which is 160 s of game time, checking the balls-left text
		// after each one.
		for (int i = 0; i < 8000 && this.host.bingo.ballsLeftText.text != "0"; i++)
		{
			this.Do("wait 0.02");
		}
		Assert.Equal("0", this.host.bingo.ballsLeftText.text);
	}

	[Fact]
	public void Load_LabelsTheBoardAndShowsThePlayPrompt()
	{
		Assert.All(Enumerable.Range(1, 75), n => Assert.Equal(n.ToString(), Text(n.ToString())));
		Assert.True(this.host.bingo.playImage.activeSelf);
	}

	[Fact]
	public void StartRound_DealsANewCardWithAFreeCentre()
	{
		// Set to 1 first so the last assert shows that starting the round writes 0, rather than
		// leaving an unset key's default.
		PlayerPrefs.SetInt("isGameOver", 1);
		Assert.Contains("sound: start", this.Do("click Play"));
		Assert.False(this.host.bingo.playImage.activeSelf);
		for (int x = 0; x < 5; x++)
		{
			// Skips only the free centre (2,2); column x must hold distinct numbers from x*15+1 to
			// x*15+15, for example 16 to 30 for column 1.
			int[] column = Enumerable.Range(0, 5).Where(y => y != 2 || x != 2).Select(y => int.Parse(Text(Host.Cell(x, y)))).ToArray();
			Assert.Equal(column.Length, column.Distinct().Count());
			Assert.All(column, n => Assert.InRange(n, x * 15 + 1, x * 15 + 15));
		}
		Assert.Equal("", Text("CC"));
		Assert.True(Daubed("CC"));
		Assert.Equal(0, PlayerPrefs.GetInt("isGameOver"));
	}

	[Fact]
	public void Countdown_ShowsSecondsThenGoWithTicks()
	{
		// This is 260 frames; a label is printed only when it changes, so each countdown step
		// appears once, and the first ball sound follows GO.
		string[] lines = this.Do("click Play", "wait 5.2").Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(new[] { "sound: start", "label: 5 (red)", "sound: tick", "label: 4 (red)", "sound: tick", "label: 3 (yellow)",
			"sound: tick", "label: 2 (yellow)", "sound: tick", "label: 1 (yellow)", "sound: go", "label: GO (green)", "sound: ball" }, lines);
	}

	[Fact]
	public void CallingBalls_ShowsTheBallAndDaubsItsBoardSlot()
	{
		// 5.3 s covers the first call, which the countdown check already sees by 5.2 s.
		Assert.Contains("sound: ball", this.Do("click Play", "wait 5.3"));
		GameObject ball = (GameObject)this.host.bingo.ballList[0];
		int number = int.Parse(ball.GetComponent<TextMesh>().text);
		// Ball n's image comes from ballData[(n - 1) / 15], so 31 gives index 2, the N ball.
		Assert.Equal(this.host.bingo.ballData[(number - 1) / 15].image, ball.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
		Assert.True(Daubed(number.ToString()));
		// 75 balls per round, with one called so far.
		Assert.Equal("74", this.host.bingo.ballsLeftText.text);
	}

	[Fact]
	public void BallStrip_GrowsSlidesAndKeepsSix()
	{
		this.Do("click Play", "wait 5.3");
		GameObject first = (GameObject)this.host.bingo.ballList[0];
		Assert.Equal(this.host.bingo.ballStart, first.transform.position);
		// A scale below 1 means the new ball is still growing in.
		Assert.True(first.transform.localScale.x < 1);
		this.Do("wait 1.5");
		Assert.Equal(GameObject.Find("BingoBalls").transform, first.transform.parent);
		this.Do("wait 1");
		// After sliding, the first ball sits one spacing along: 10 + -2 = 8.
		Assert.Equal(this.host.bingo.ballStart.x + this.host.bingo.ballSpacing, first.transform.position.x);
		this.Do("wait 11");
		// The implicit bool is false, so the ball has been destroyed, while six balls remain.
		Assert.False(first);
		Assert.Equal(6, this.host.bingo.ballList.Count);
	}

	[Fact]
	public void Daubing_TogglesUncalledCellsKeepsCalledOnesOnlyDuringARound()
	{
		// Before Play, a cell click prints nothing and leaves no daub.
		Assert.Equal("", this.Do("click AA"));
		Assert.False(Daubed("AA"));
		this.Do("click Play");
		Assert.Contains("sound: daub", this.Do("click AA"));
		Assert.True(Daubed("AA"));
		Assert.Contains("sound: go", this.Do("click AA"));
		Assert.False(Daubed("AA"));
		// Once a card number is called, its daub stays.
		string cell = null;
		for (int i = 0; i < 80 && cell == null; i++)
		{
			this.Do("wait 1");
			// A cell counts as called once its number's board slot is daubed; CC is skipped
			// because its text is empty and names no slot.
			cell = Enumerable.Range(0, 25).Select(c => Host.Cell(c / 5, c % 5)).FirstOrDefault(c => c != "CC" && Daubed(Text(c)));
		}
		this.Do("click " + cell, "click " + cell);
		Assert.True(Daubed(cell));
		// 160 s outlasts the 5 s countdown plus 75 calls 2 s apart (155 s in all), so the round
		// has ended.
		this.Do("wait 160");
		Assert.True(this.host.bingo.loserImage.activeSelf);
		Assert.Equal("", this.Do("click AA"));
	}

	[Fact]
	public void Claiming_WinsOnlyWithACompleteLine()
	{
		this.Do("click Play");
		Assert.Contains("Do not have bingo", this.Do("click Claim"));
		Assert.False(this.host.bingo.winnerImage.activeSelf);
		this.WaitUntilAllCalled();
		// Every cell of column A has been called by now.
		this.Do("click AA", "click AB", "click AC", "click AD", "click AE");
		Assert.Contains("sound: win", this.Do("click Claim"));
		Assert.True(this.host.bingo.winnerImage.activeSelf);
		// The last ball is still growing in and has not joined the strip.
		Assert.Null(GameObject.Find("Ball(Clone)"));
	}

	[Fact]
	public void RunningOut_EndsTheRoundAsALossAtTheNextCall()
	{
		this.Do("click Play");
		this.WaitUntilAllCalled();
		Assert.False(this.host.bingo.loserImage.activeSelf);
		// 2.5 s passes the next call, which comes 2 s after the last ball.
		Assert.Contains("sound: lose", this.Do("wait 2.5"));
		Assert.True(this.host.bingo.loserImage.activeSelf);
	}

	[Fact]
	public void RoundEnd_ClearsTheCardThenAKeyAndThePromptStartANewRound()
	{
		this.Do("click Play", "wait 160");
		Assert.All(Enumerable.Range(0, 25), c => Assert.Equal("", Text(Host.Cell(c / 5, c % 5))));
		Assert.Null(GameObject.Find("Daubs"));
		Assert.Null(GameObject.Find("BingoBalls"));
		Assert.Empty(this.host.bingo.ballList);
		Assert.Equal("", this.host.bingo.ballsLeftText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("isGameOver"));
		this.Do("key");
		Assert.False(this.host.bingo.loserImage.activeSelf);
		Assert.True(this.host.bingo.playImage.activeSelf);
		this.Do("click Play");
		Assert.NotEqual("", Text("AA"));
		Assert.Equal(0, PlayerPrefs.GetInt("isGameOver"));
	}

	[Fact]
	public void StoreLink_OpensOnlyBetweenRounds()
	{
		Assert.Contains("open url: https://galsanor.example/?item=bingo", this.Do("click Store"));
		this.Do("click Play");
		Assert.DoesNotContain("open url", this.Do("click Store"));
	}

	[Fact]
	public void HasBingo_NeedsEveryCellOfALineCalledAndDaubed()
	{
		// Right after Play, none of column A has been called, so five daubs alone make no bingo.
		this.Do("click Play", "click AA", "click AB", "click AC", "click AD", "click AE");
		Assert.False(this.host.bingo.HasBingo());
		// AE is still uncalled, so this click removes its daub, and after every call column A
		// still lacks AE.
		this.Do("click AE");
		this.WaitUntilAllCalled();
		Assert.False(this.host.bingo.HasBingo());
		this.Do("click AE");
		Assert.True(this.host.bingo.HasBingo());
	}

	[Fact]
	public void FindGridPos_SplitsColumnsAtMultiplesOfFifteen()
	{
		// 14 ends column 0, 15 starts column 1, and 74 ends column 4.
		Assert.Equal(new Vector2(0, 14), this.host.bingo.FindGridPos(14));
		Assert.Equal(new Vector2(1, 0), this.host.bingo.FindGridPos(15));
		Assert.Equal(new Vector2(4, 14), this.host.bingo.FindGridPos(74));
	}

	[Fact]
	public void ShuffleNumbers_KeepsAtMostBallsPerRound()
	{
		this.host.bingo.ballsPerRound = 10;
		// With ballsPerRound at 10, the 11 numbers 0 to 10 shuffle down to 10 distinct ones; with
		// 5, all five are kept.
		UnityScript.Lang.Array kept = this.host.bingo.ShuffleNumbers(11);
		Assert.Equal(10, kept.Count);
		Assert.Equal(10, kept.Distinct().Count());
		Assert.All(kept, n => Assert.InRange((int)n, 0, 10));
		Assert.Equal(5, this.host.bingo.ShuffleNumbers(5).Count);
		// Any number can come first, its own included.
		Assert.Contains(Enumerable.Range(0, 200), _ => (int)this.host.bingo.ShuffleNumbers(15)[0] == 0);
	}

	[Fact]
	public void SortArrayByNumberName_PutsNameNAtIndexNMinusOne()
	{
		UnityScript.Lang.Array slots = new UnityScript.Lang.Array();
		// Board slots are looked up by name and given out of order.
		slots.AddRange(new[] { "3", "1", "2" }.Select(GameObject.Find));
		UnityScript.Lang.Array sorted = this.host.bingo.SortArrayByNumberName(slots);
		Assert.Equal(new[] { "1", "2", "3" }, sorted.Cast<GameObject>().Select(go => go.name));
	}
}
