/*
 * ModeTests runs each special mode, chosen by MODE, in its own example process and follows one
 * round from its round-phase line to the result screen. The round-phase line gives the number of
 * results, and the result lines follow it directly. From those results the test derives the clips
 * and lit bet cells it expects, then compares them with the log and with screens polled until the
 * result screen appears. AwardTests forces an award round, clicks a card, and checks the award on
 * screen and in the final gold.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

public class ModeTests
{
	/// <summary>
	/// This array is indexed by light number 1 to 3; index 0 is unused.
	/// </summary>
	static readonly string[] Clips = { "", "red", "green", "yellow" };

	static void PlaysMode(int mode)
	{
		using Game game = new Game("BET_SECONDS=2 ROUND_SECONDS=30 AWARD=0 MODE=" + mode);
		int start = game.WaitFor("Forest: round phase: mode " + mode);
		// For "mode 0, 1 results" the numbers are [0, 1], so index 1 is the result count.
		int n = game.Numbers(start)[1];
		game.WaitFor("Forest: base win", start);
		// The n result lines directly follow the round-phase line, and each gives light, animal
		// and wheel slot in that order.
		int[][] results = Enumerable.Range(1, n).Select(i => game.Numbers(start + i)).ToArray();
		bool bGun = mode == SpecialMode.Gun || mode == SpecialMode.DoubleGun;
		bool bSanyuan = mode == SpecialMode.Dasanyuan || mode == SpecialMode.AddDasanyuan;
		bool bSixi = mode == SpecialMode.Dasixi || mode == SpecialMode.AddDasixi;
		string part = bGun ? "dapao GUIText" : bSanyuan ? "dasanyuan GUITexture" : bSixi ? "dasixi GUITexture" : "sendlight GUIText";
		game.WaitFor("game AudioSource: plays " + (bGun ? "gun" : bSanyuan ? "dasanyuan" : bSixi ? "dasixi" : "light"), start);

		List<Dictionary<string, string>> screens = new List<Dictionary<string, string>>();
		// Every screen is kept until one shows the result screen, so screens[0] is the first
		// screen and the last one is the result screen itself.
		game.ScreenWhere(s => { screens.Add(s); return s.ContainsKey("resultscreen GUITexture"); }, 30);
		Assert.True(screens[0].ContainsKey(part));
		Assert.DoesNotContain(screens.Last().Keys, k => new[] { "dapao GUIText", "dasanyuan GUITexture", "dasixi GUITexture", "sendlight GUIText", "pointerlight Renderer" }.Contains(k));
		if( bGun )
		{
			List<string> shown = screens.Where(s => s.ContainsKey(part)).Select(s => s[part]).ToList();
			Assert.Contains("Gun", shown);
			Assert.Contains("DoubleGun", shown);
			// Gun modes show both names along the way; the name shown last identifies the mode
			// played.
			Assert.Equal(mode == SpecialMode.Gun ? "Gun" : "DoubleGun", shown.Last());
		}
		if( mode == SpecialMode.Light )
		{
			// Light mode counts its results down in sendlight, from n to 1. Repeated screens are
			// merged by Distinct, which keeps first-seen order, and any 0 is dropped.
			Assert.Equal(Enumerable.Range(1, n).Reverse().Select(i => i.ToString()), screens.Where(s => s.ContainsKey(part)).Select(s => s[part]).Distinct().Where(v => v != "0"));
		}

		// Sanyuan plays only the animal clip for each result, Sixi only the light clip, and other
		// modes both. For example, a result [2, 3, ...] gives "green" then "animal3".
		IEnumerable<string> clips = results.SelectMany(r => bSanyuan ? new[] { "animal" + r[1] } : bSixi ? new[] { Clips[r[0]] } : new[] { Clips[r[0]], "animal" + r[1] });
		// 25 is the length of "sound AudioSource: plays ", so the substring is just the clip name.
		Assert.Equal(clips, game.Lines(start).Where(l => l.StartsWith("sound AudioSource: plays ")).Select(l => l.Substring(25)));

		// Cells are written as light then animal, both zero-based. Sanyuan lights its animal in
		// all three lights, Sixi lights all four animals of its light, and other modes light one
		// cell, so light 2 animal 3 gives "12".
		IEnumerable<string> lit = results.SelectMany(r => bSanyuan ? new[] { "0" + (r[1]-1), "1" + (r[1]-1), "2" + (r[1]-1) }
			: bSixi ? new[] { r[0]-1 + "0", r[0]-1 + "1", r[0]-1 + "2", r[0]-1 + "3" } : new[] { r[0]-1 + "" + (r[1]-1) });
		var screen = game.ScreenWhere(s => s.ContainsValue("betlight"), 5);
		// Substring(3, 2) takes the two digits after "bet" in a name such as "bet12 GUITexture".
		// Distinct covers results that share a cell.
		Assert.Equal(lit.Distinct().OrderBy(s => s), screen.Where(p => p.Value == "betlight").Select(p => p.Key.Substring(3, 2)).OrderBy(s => s));
	}

	[Fact]
	public void SpecialModesPlayEachResultWithTheirParts()
	{
		int[] modes = { SpecialMode.Gun, SpecialMode.DoubleGun, SpecialMode.Dasanyuan, SpecialMode.AddDasanyuan, SpecialMode.Dasixi, SpecialMode.AddDasixi, SpecialMode.Light };
		// Each mode runs on its own long-running task with its own process. WaitAll waits for all
		// of them and throws if any throws, so a failure in any mode fails the test.
		Task.WaitAll(modes.Select(m => Task.Factory.StartNew(() => PlaysMode(m), TaskCreationOptions.LongRunning)).ToArray());
	}
}

public class AwardTests
{
	[Fact]
	public void ClickedAwardCardShowsTheAward()
	{
		using Game game = new Game("BET_SECONDS=2 ROUND_SECONDS=20 MODE=0 AWARD=2000");
		game.WaitFor("game AudioSource: plays reward");
		// While the award logo shows, the gold is hidden. The cards must follow within 3 seconds,
		// with a countdown of 3 to 5.
		var logo = game.ScreenWhere(s => s.ContainsKey("awardlogo GUITexture"), 5);
		Assert.False(logo.ContainsKey("gold GUIText"));
		var cards = game.ScreenWhere(s => s.ContainsKey("award0 TextMesh"), 3);
		Assert.False(cards.ContainsKey("awardlogo GUITexture"));
		Assert.InRange(int.Parse(cards["countdown GUIText"]), 3, 5);

		// (300, 200) is off every card centre, so no award is revealed.
		game.Click((300, 200));
		Assert.All(Enumerable.Range(0, 6), i => Assert.Equal("", game.Screen()["award" + i + " TextMesh"]));
		// Card 4 is centred at (734, 357). The picked card shows the forced AWARD of 2000, and
		// every card then shows a value from nAwards.
		game.Click(Game.Card(4));
		var picked = game.Screen();
		Assert.Equal("2000", picked["award4 TextMesh"]);
		Assert.All(Enumerable.Range(0, 6), i => Assert.Contains(int.Parse(picked["award" + i + " TextMesh"]), ZYDefines.nAwards));

		int result = game.WaitFor("game AudioSource: plays result");
		var screen = game.Screen();
		Assert.Equal("2000", screen["award GUIText"]);
		Assert.True(screen.ContainsKey("gold GUIText"));
		// 12000 is the 10000 starting gold plus the 2000 award, since no bet was placed.
		game.WaitFor("Forest: round 1 over, gold 12000", result);
	}
}
