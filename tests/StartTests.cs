/*
 * Checks startup: login with the command line values, the player panel filled from the server,
 * regular alive messages, and rejection of bad arguments. It also checks the betting phase, where
 * the lamp ring, rates and countdown come from the server's betting line and the three lines after
 * it.
 */
using System.Diagnostics;
using System.Threading;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartsLogsInAndShowsThePlayer()
	{
		using Game game = new Game();
		int login = game.WaitFor("Forest: login uid 7 port 9000 channel 3");
		// The connect line must be logged before the login line.
		Assert.True(game.WaitFor("Will Connect to127.0.0.1:9000") < login);
		int alive = game.WaitFor("Forest: alive", login, 3);
		Stopwatch watch = Stopwatch.StartNew();
		var screen = game.Screen();
		Assert.Equal("player7", screen["nick GUIText"]);
		Assert.Equal("10000", screen["gold GUIText"]);
		Assert.Equal("1", screen["level GUIText"]);
		Assert.Equal("room3", screen["title GUITexture"]);
		Assert.Equal("200", screen["chip GUIText"]);
		// The next alive line must follow 8 to 12 seconds after the first.
		game.WaitFor("Forest: alive", alive + 1, 12);
		Assert.InRange(watch.Elapsed.TotalSeconds, 8, 12);
	}

	[Theory]
	[InlineData("-ip 127.0.0.1 -port 9000", "Error: Error Command Line Args Length : 5")]
	[InlineData("-ip 127.0.0.1 -port x -uid 7 -key 1 -channel 3 -type 0", "Error: Error Command Line Args 4 : x")]
	[InlineData("-ip 127.0.0.1 -port 9000 -uid x -key 1 -channel 3 -type 0", "Error: Error Command Line Args 6 : x")]
	public void BadArgumentsEndTheGameWithoutLogin(string args, string error)
	{
		using Game game = new Game("", args);
		game.WaitFor(error);
		Assert.True(game.Exits(3));
		// A rejected command line must end the game before any server line is logged.
		Assert.DoesNotContain(game.Lines(), l => l.StartsWith("Forest:"));
	}

	[Fact]
	public void BettingPhaseShowsTheServersRingRatesAndCountdown()
	{
		using Game game = new Game("BET_SECONDS=30");
		int bet = game.WaitFor("Forest: betting phase, 30 seconds; ring ");
		// Each character after "ring " is the colour id of one of the 24 lights.
		string ring = game.Line(bet).Split("ring ")[1];
		game.WaitFor("game AudioSource: plays wait", bet);
		var early = game.Screen();
		// Right after betting starts, light 23 must not yet show its ring colour; after 2.6 more
		// seconds every light must.
		Assert.NotEqual(ZYDefines.GetColorByID(ring[23] - '0').ToString(), early["light23 Renderer"]);
		Assert.Equal("pleasebet", early["pleasebet GUITexture"]);
		Assert.False(early.ContainsKey("waitstart GUITexture"));

		Thread.Sleep(2600);
		var screen = game.Screen();
		for( int i=0; i<24; i++ )
			Assert.Equal(ZYDefines.GetColorByID(ring[i] - '0').ToString(), screen["light" + i + " Renderer"]);
		for( int l=0; l<3; l++ )
		{
			// Each of the three lines after the betting line holds one level's rates; number 0 is
			// skipped, and numbers 1 to 4 are the rates for animals 0 to 3.
			int[] rates = game.Numbers(bet + 1 + l);
			for( int a=0; a<4; a++ )
				Assert.Equal("x" + rates[a+1], screen["bet" + l + a + "rate GUIText"]);
		}
		Assert.InRange(int.Parse(screen["countdown GUIText"]), 26, 28);
		Thread.Sleep(2600);
		screen = game.Screen();
		// About 5 seconds into betting, the please-bet hint is gone and the countdown has dropped
		// to 23–25.
		Assert.False(screen.ContainsKey("pleasebet GUITexture"));
		Assert.InRange(int.Parse(screen["countdown GUIText"]), 23, 25);
	}
}
