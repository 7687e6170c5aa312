/*
 * Game starts the example build with dotnet as a child process, passing it command-line arguments
 * and FOREST_ environment settings, and collects each line it writes into a locked list on an
 * output thread. Tests drive it by writing commands to its standard input: click with pixel
 * coordinates, and screen, whose reply up to a blank line is parsed into a map from name to value.
 * WaitFor polls the list for a matching line from a given index and returns that line's index.
 * Callers pass that index on as the start of later searches, so they read the output in order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

// The example started as README says, with FOREST_* settings, driven through its standard input.
sealed class Game : IDisposable
{
	public const string Args = "-ip 127.0.0.1 -port 9000 -uid 7 -key 1 -channel 3 -type 0";
	readonly Process process;
	readonly List<string> lines = new List<string>();

	// settings: "MODE=0 BET_SECONDS=2", each a FOREST_ variable.
	public Game(string settings = "", string args = Args)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
		foreach( string a in args.Split(' ') )
			info.ArgumentList.Add(a);
		// The defaults BET_SECONDS=3 and ROUND_SECONDS=12 come first, so a later setting with the
		// same name overwrites them: "BET_SECONDS=4" sets FOREST_BET_SECONDS to 4.
		foreach( string s in ("BET_SECONDS=3 ROUND_SECONDS=12 " + settings).Split(' ', StringSplitOptions.RemoveEmptyEntries) )
			info.Environment["FOREST_" + s.Split('=')[0]] = s.Split('=')[1];
		process = Process.Start(info);
		// The handler runs on another thread, which is why the list is locked. The null that ends
		// the output is stored as "(end)".
		process.OutputDataReceived += (o, e) => { lock( lines ) lines.Add(e.Data ?? "(end)"); };
		process.BeginOutputReadLine();
	}

	// Pixel centres of the example's buttons and cards.
	public static (float, float) Bet(int uLight, int uAnimal) { return (((uLight-1)*0.064f + 0.832f)*1024, (0.726f - (uAnimal-1)*0.09f)*714); }
	/// <summary>
	/// The six cards, 0 to 5, are spaced 148 px apart and centred on x = 512, so card 0 is at 142
	/// and card 5 at 882.
	/// </summary>
	public static (float, float) Card(int i) { return (512 + (i-2.5f)*148, 357); }
	public static readonly (float, float) Chip = (500, 40), Continue = (600, 40), Cancel = (700, 40), Auto = (800, 40), Music = (40, 600);

	public void Send(string line)
	{
		process.StandardInput.WriteLine(line);
		process.StandardInput.Flush();
	}

	public void Click((float x, float y) p)
	{
		// Invariant formatting writes 851.968 with a period whatever the culture. The pause gives
		// the example time to handle the click before the next command.
		Send(FormattableString.Invariant($"click {p.x} {p.y}"));
		Thread.Sleep(100);
	}

	public List<string> Lines(int from = 0)
	{
		lock( lines ) return lines.Skip(from).ToList();
	}

	// The index of the first line from `from` on that matches; fails after the timeout.
	public int WaitFor(Predicate<string> match, int from = 0, double seconds = 30)
	{
		Stopwatch watch = Stopwatch.StartNew();
		for( ;; )
		{
			lock( lines )
			{
				// FindIndex throws when the start index is past the end, so a start beyond the
				// lines read so far counts as no match yet.
				int i = from < lines.Count ? lines.FindIndex(from, match) : -1;
				if( i >= 0 )
					return i;
			}
			// A failed assertion throws, which ends both the wait and the test.
			Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
			Thread.Sleep(20);
		}
	}

	public int WaitFor(string text, int from = 0, double seconds = 30) { return WaitFor(l => l.Contains(text), from, seconds); }
	public string Line(int i) { lock( lines ) return lines[i]; }

	// What `screen` shows: "name Type" to its value.
	public Dictionary<string, string> Screen()
	{
		// Counting the lines before sending keeps earlier output out of the reply. The reply ends
		// at the first empty line after that count.
		int from = Lines().Count;
		Send("screen");
		int end = WaitFor(l => l == "", from, 5);
		Dictionary<string, string> shown = new Dictionary<string, string>();
		foreach( string l in Lines(from).Take(end - from).Where(l => l.Contains(": ") && !l.StartsWith("Forest")) )
			shown.TryAdd(l.Substring(0, l.IndexOf(": ")), l.Substring(l.IndexOf(": ") + 2));
		return shown;
	}

	// Screens, one every 0.1 s, until one matches.
	public Dictionary<string, string> ScreenWhere(Func<Dictionary<string, string>, bool> match, double seconds = 15)
	{
		Stopwatch watch = Stopwatch.StartNew();
		for( ;; )
		{
			Dictionary<string, string> shown = Screen();
			if( match(shown) )
				return shown;
			Assert.True(watch.Elapsed.TotalSeconds < seconds, "no such screen");
			Thread.Sleep(100);
		}
	}

	public List<Dictionary<string, string>> Screens(double seconds)
	{
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
		for( Stopwatch watch = Stopwatch.StartNew(); watch.Elapsed.TotalSeconds < seconds; Thread.Sleep(100) )
			list.Add(Screen());
		return list;
	}

	public bool Exits(double seconds) { return process.WaitForExit(TimeSpan.FromSeconds(seconds)); }

	// The numbers of a stand-in line such as "Forest: result: light 2 animal 3 at wheel slot 7".
	public int[] Numbers(int i)
	{
		// A minus sign directly before digits is kept, and every number comes out in the order it
		// appears in the line.
		return System.Text.RegularExpressions.Regex.Matches(Line(i), "-?[0-9]+").Select(m => int.Parse(m.Value)).ToArray();
	}

	public void Dispose()
	{
		// The example is killed if it is still running, so no process outlives its test.
		if( !process.HasExited )
			process.Kill();
	}
}
