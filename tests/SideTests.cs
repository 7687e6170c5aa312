/*
 * Tests the side features of a running game: the round history and roll text, the side buttons and
 * music mute, the trial gold limit that depends on the channel, the close request that ends the
 * game after the last round, and the key-driven lamps and horn. Each test starts a Game with
 * settings and checks its log lines and screen snapshots. Log positions returned by WaitFor are
 * passed on as start points, so later waits only match lines logged after an earlier event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

public class SideTests
{
	[Fact]
	public void HistoryAndRollTextFollowTheRounds()
	{
		using Game game = new Game("BET_SECONDS=2 ROUND_SECONDS=8 MODE=0 AWARD=0");
		int from = game.WaitFor("game AudioSource: plays wait");
		// The five "earlier round" lines are read from last to first (offsets 4 down to 0), so
		// history0 must match the newest one; element 2 of each line's numbers is its animal.
		string[] earlier = Enumerable.Range(0, 5).Select(i => "animal" + game.Numbers(game.WaitFor("Forest: earlier round") + 4 - i)[2]).ToArray();
		var first = game.Screen();
		Assert.Equal(earlier, Enumerable.Range(0, 5).Select(i => first["history" + i + " GUITexture"]));
		// Before the first round there are only the five history slots, so slots 5 and 9 must not
		// exist yet.
		Assert.DoesNotContain(first.Keys, k => k.StartsWith("history5") || k.StartsWith("history9"));

		int[] result = game.Numbers(game.WaitFor("Forest: result: ", from));
		int end = game.WaitFor("Forest: round 1 over", from);
		game.WaitFor("game AudioSource: plays wait", end);
		var next = game.Screen();
		// After round 1, that round's animal (element 1 of the result numbers) is put in front and
		// the earlier five shift down one slot each, giving six entries and no seventh.
		Assert.Equal(new[] { "animal" + result[1] }.Concat(earlier), Enumerable.Range(0, 6).Select(i => next["history" + i + " GUITexture"]));
		Assert.False(next.ContainsKey("history6 GUITexture"));
		game.ScreenWhere(s => s["rolltext GUIText"].StartsWith("Round 1: light " + result[0] + ", animal " + result[1] + ", player7 won 0"), 3);
	}

	[Fact]
	public void SideButtonsMuteAndReachTheServer()
	{
		using Game game = new Game("BET_SECONDS=2 MODE=0");
		int from = game.WaitFor("game AudioSource: plays wait");
		game.Click(Game.Music);
		Assert.Equal("mute", game.Screen()["music GUITexture"]);
		game.WaitFor("game AudioSource: plays normal (muted)", from);
		game.Click(Game.Music);
		Assert.Equal("music", game.Screen()["music GUITexture"]);
		// The four side buttons sit at x 40 and are 50 apart, from y 500 down to 350; each click
		// must reach the server as an "open" line of its own.
		foreach( (string name, float y) in new[] { ("bag", 500f), ("money", 450f), ("item", 400f), ("qq", 350f) } )
		{
			game.Click((40, y));
			game.WaitFor("Forest: open " + name, from, 5);
		}
		// A sound effect played after music is switched back on must not be logged as muted.
		int sound = game.WaitFor("sound AudioSource: plays", from);
		Assert.DoesNotContain("muted", game.Line(sound));
	}

	[Fact]
	public void TrialGoldEndsTheGameOnChannelOneOnly()
	{
		string settings = "GOLD=200000 BET_SECONDS=30";
		using Game game = new Game(settings, Game.Args.Replace("-channel 3", "-channel 1"));
		using Game channel2 = new Game(settings, Game.Args.Replace("-channel 3", "-channel 2"));
		// The trial gold countdown text is collected from snapshots and deduplicated; it must only
		// count down and pass through (4) and (3).
		var counts = game.Screens(3.5).Select(s => s.GetValueOrDefault("tytogoldtext GUIText")).Where(t => t != null).Distinct().ToList();
		Assert.Equal(counts.OrderByDescending(t => t), counts);
		Assert.Contains("(4)", counts);
		Assert.Contains("(3)", counts);
		Assert.True(game.Exits(3));
		game.WaitFor("Forest: stop", 0, 5);

		using Game pressed = new Game(settings, Game.Args.Replace("-channel 3", "-channel 1"));
		// The trial gold button must appear before it can be clicked.
		pressed.ScreenWhere(s => s.ContainsKey("tytogoldbutton GUITexture"), 5);
		pressed.Click((512, 340));
		Assert.True(pressed.Exits(1));

		// With the same gold setting, channel 2 keeps running and never shows any trial gold
		// element.
		Assert.False(channel2.Exits(0));
		Assert.DoesNotContain(channel2.Screen().Keys, k => k.StartsWith("tytogold"));
	}

	[Fact]
	public void LibrarysCloseRequestEndsTheGame()
	{
		using Game game = new Game("BET_SECONDS=1 ROUND_SECONDS=2 ROUNDS=1");
		// ROUNDS=1 means the close request follows the first round, and the game must then stop.
		int end = game.WaitFor("Forest: round 1 over");
		Assert.True(game.Exits(2));
		game.WaitFor("Forest: stop", end, 5);
	}

	[Fact]
	public void KeysColourLampsAndHorn()
	{
		using Game game = new Game();
		int from = game.WaitFor("game AudioSource: plays wait");
		foreach( (string key, string level) in new[] { ("Equals", "4"), ("Minus", "3"), ("Minus", "2") } )
		{
			game.Send("key " + key);
			// Equals raises the level and Minus lowers it, so the logged lines must go 4, 3, 2 in
			// that order.
			from = game.WaitFor(l => l == level, from, 5);
		}
		var before = game.Screen();
		Thread.Sleep(400);
		var after = game.Screen();
		// Lamps 0 and 2 must share a colour, and lamp 0 must change colour within 400 ms.
		Assert.Equal(before["color0 Renderer"], before["color2 Renderer"]);
		Assert.NotEqual(before["color0 Renderer"], after["color0 Renderer"]);
		game.ScreenWhere(s => s.ContainsKey("horn GUITexture"), 6);
		game.ScreenWhere(s => !s.ContainsKey("horn GUITexture"), 6);
	}
}
