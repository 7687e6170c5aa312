/*
 * These tests cover the betting phase: they start the example as a separate process through Game,
 * click pixel positions on its screen and check the log lines and screen values that follow. Each
 * test waits for the wait music line, clicks bets after it, and uses that line's index as the
 * start of later searches. Between them they cover placing bets by clicking, stepping the chip
 * value, cancelling, repeating and auto-repeating bets, and paying a winning bet while refusing
 * bets beyond the gold.
 */
using System.Linq;
using System.Threading;
using Xunit;

public class BetTests
{
	[Fact]
	public void ClickedBetButtonsBetTheirLightAndAnimal()
	{
		using Game game = new Game("BET_SECONDS=4 ROUND_SECONDS=4");
		int from = game.WaitFor("game AudioSource: plays wait");
		game.Click(Game.Bet(1, 1));
		game.Click(Game.Bet(2, 2));
		game.Click(Game.Bet(3, 4));
		// Between two buttons, and between two rows.
		game.Click(((Game.Bet(1, 1).Item1 + Game.Bet(2, 1).Item1)/2, Game.Bet(1, 1).Item2));
		game.Click((Game.Bet(1, 1).Item1, (Game.Bet(1, 1).Item2 + Game.Bet(1, 2).Item2)/2));
		var screen = game.Screen();
		// Substring(18, 10) takes the ten characters after the 18-character prefix "Forest: bet
		// light ", so the line for light 1 animal 1 yields "1 animal 1".
		Assert.Equal(new[] { "1 animal 1", "2 animal 2", "3 animal 4" }, game.Lines(from).Where(l => l.StartsWith("Forest: bet light")).Select(l => l.Substring(18, 10)));
		for( int l=0; l<3; l++ )
		{
			for( int a=0; a<4; a++ )
			{
				// Screen names index light and animal from zero, so Bet(3, 4) shows under 23. Each
				// clicked cell holds one 200 chip and every other cell shows 0.
				string bet = (l == 0 && a == 0) || (l == 1 && a == 1) || (l == 2 && a == 3) ? "200" : "0";
				Assert.Equal(bet, screen["bet" + l + a + "mybet GUIText"]);
				Assert.Equal(bet, screen["" + l + a + " GUIText"]);
			}
		}
		// 9400 is the starting 10000 gold, seen again after the cancel in
		// CancelContinueAndAutoBet, less three 200 bets.
		Assert.Equal("9400", screen["gold GUIText"]);

		int round = game.WaitFor("Forest: round phase", from);
		// A click after the round phase has begun must log no bet. The 200 ms pause gives a bet
		// line time to appear if one were made.
		game.Click(Game.Bet(1, 1));
		Thread.Sleep(200);
		Assert.DoesNotContain(game.Lines(round), l => l.StartsWith("Forest: bet light"));
	}

	[Fact]
	public void ChipButtonStepsThroughTheChannelsChips()
	{
		using Game game = new Game();
		using Game channel2 = new Game("", Game.Args.Replace("-channel 3", "-channel 2"));
		game.WaitFor("game AudioSource: plays wait");
		foreach( string chip in new[] { "500", "1000", "200", "500" } )
		{
			// On channel 3 the chip starts at 200 and steps 200, 500, 1000, then back to 200, so
			// the four clicks show 500, 1000, 200, 500.
			game.Click(Game.Chip);
			Assert.Equal(chip, game.Screen()["chip GUIText"]);
		}
		game.Click(Game.Bet(2, 3));
		// The bet therefore uses the 500 chip shown last.
		game.WaitFor("Forest: bet light 2 animal 3 chip 500", 0, 5);

		channel2.WaitFor("game AudioSource: plays wait");
		// Channel 2 starts from a different chip, 10, and the next one is 50.
		Assert.Equal("10", channel2.Screen()["chip GUIText"]);
		channel2.Click(Game.Chip);
		Assert.Equal("50", channel2.Screen()["chip GUIText"]);
	}

	[Fact]
	public void CancelContinueAndAutoBet()
	{
		using Game game = new Game("BET_SECONDS=6 ROUND_SECONDS=2");
		int from = game.WaitFor("game AudioSource: plays wait");
		game.Click(Game.Bet(1, 1));
		game.Click(Game.Bet(2, 3));
		game.Click(Game.Cancel);
		// "400 back" is the two 200 bets returned, which restores the gold to 10000.
		int cancel = game.WaitFor("Forest: bets cancelled, 400 back, gold 10000", from, 5);
		var screen = game.Screen();
		Assert.Equal(new[] { "10000", "0", "0" }, new[] { screen["gold GUIText"], screen["bet00mybet GUIText"], screen["bet12mybet GUIText"] });
		game.Click(Game.Bet(1, 1));
		from = game.WaitFor("Forest: bet light 1 animal 1 chip 200", cancel, 5);

		from = game.WaitFor("Forest: betting phase", from);
		game.WaitFor("game AudioSource: plays wait", from);
		game.Click(Game.Continue);
		// Continue repeats the previous round's 200 bet on light 1 animal 1, which is cell 00.
		game.WaitFor("Forest: bets repeated, 200 in all", from, 5);
		Assert.Equal("200", game.Screen()["bet00mybet GUIText"]);
		game.Click(Game.Auto);
		game.WaitFor("Forest: auto bet 1", from, 5);
		screen = game.Screen();
		Assert.Equal("autocancel", screen["autocancel GUITexture"]);
		// While auto bet is on, autocancel is shown and continue, cancel and auto are hidden.
		Assert.DoesNotContain(screen.Keys, k => k == "continue GUITexture" || k == "cancel GUITexture" || k == "auto GUITexture");

		// Searching from from + 1 skips the betting-phase line already found at from, so this
		// finds the next round's line.
		from = game.WaitFor("Forest: betting phase", from + 1);
		// Auto bet repeats the bets by itself, without a Continue click.
		game.WaitFor("Forest: bets repeated, 200 in all", from, 5);
		game.WaitFor("game AudioSource: plays wait", from);
		game.Click(Game.Auto);
		game.WaitFor("Forest: auto bet 0", from, 5);
		screen = game.Screen();
		Assert.False(screen.ContainsKey("autocancel GUITexture"));
		Assert.True(screen.ContainsKey("continue GUITexture") && screen.ContainsKey("cancel GUITexture") && screen.ContainsKey("auto GUITexture"));
	}

	[Fact]
	public void WinningBetsArePaidAndBetsOverTheGoldRefused()
	{
		using Game game = new Game("BET_SECONDS=4 ROUND_SECONDS=9 MODE=0 AWARD=0 GOLD=2500");
		int from = game.WaitFor("game AudioSource: plays wait");
		// Each rates line begins with its light number, which Skip(1) drops. That leaves one rate
		// per animal, read as rates[light-1][animal-1].
		int[][] rates = Enumerable.Range(1, 3).Select(i => game.Numbers(game.WaitFor("Forest: rates of light " + i)).Skip(1).ToArray()).ToArray();
		for( int i=0; i<12; i++ )
			game.Click(Game.Bet(i/4 + 1, i%4 + 1));
		game.Click(Game.Bet(1, 1));
		var screen = game.Screen();
		Assert.Equal(12, game.Lines(from).Count(l => l.StartsWith("Forest: bet light")));
		Assert.Equal(new[] { "100", "200" }, new[] { screen["gold GUIText"], screen["bet00mybet GUIText"] });

		int round = game.WaitFor("Forest: result: ", from);
		int[] result = game.Numbers(round);
		// Every cell holds 200, so only the hit cell pays. For example, a result of light 2 animal
		// 3 with a rate of 5 gives gold of 100 + 200 * 5 = 1100.
		int gold = 100 + 200*rates[result[0]-1][result[1]-1];
		game.WaitFor("Forest: round 1 over, gold " + gold, round);
		game.ScreenWhere(s => s["gold GUIText"] == gold.ToString(), 5);
	}
}
