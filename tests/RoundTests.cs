/*
 * RoundTests plays two normal rounds in an example process. For each round it checks the order of
 * sounds, the flashing light, the camera zoom and the result screen against the round's result
 * line. RuleTests instead runs the scene inside the test process, writes round state straight into
 * ZYDefines where a test needs it, and runs frames itself. It checks the pointer's stop slot, the
 * camera viewport, award index wrapping and the result history.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class RoundTests
{
	static readonly string[] Clips = { "", "red", "green", "yellow" };

	[Fact]
	public void NormalRoundsPlayTheirResultsToTheResultScreen()
	{
		using Game game = new Game("MODE=0 AWARD=0 BET_SECONDS=2 ROUND_SECONDS=10");
		int from = 0;
		for( int round=1; round<=2; round++ )
		{
			// Each search starts at the previous round's betting-phase line, so round 2 cannot
			// match round 1's lines.
			int start = game.WaitFor("Forest: round phase: mode 0, 1 results", from);
			// The first number on the base win line is the win later shown in base GUIText.
			string baseWin = game.Numbers(game.WaitFor("Forest: base win", start))[0].ToString();
			int[] result = game.Numbers(start + 1);
			int light = result[0], animal = result[1], slot = result[2];
			int music = game.WaitFor("game AudioSource: plays normal", start);
			// The first clip after the normal music is the light colour, and the very next line is
			// the animal.
			int clip = game.WaitFor("sound AudioSource: plays", music);
			Assert.Equal("sound AudioSource: plays " + Clips[light], game.Line(clip));
			Assert.Equal("sound AudioSource: plays animal" + animal, game.Line(clip + 1));

			// The screens taken over 1.2 s must catch the result slot's light both on and off,
			// meaning it flashes. Throughout, the celebrating animal stays shown and the result
			// screen has not yet appeared.
			var flash = game.Screens(1.2);
			Assert.Contains(flash, s => s.ContainsKey("light" + slot + " Renderer"));
			Assert.Contains(flash, s => !s.ContainsKey("light" + slot + " Renderer"));
			Assert.All(flash, s => Assert.True(s.ContainsKey("celebrate" + animal + " Renderer")));
			Assert.All(flash, s => Assert.False(s.ContainsKey("resultscreen GUITexture")));
			// The camera zooms to a field of view of 30 during the round and is back at 60 after
			// the result music.
			game.ScreenWhere(s => s["camera Camera"] == "field of view 30", 1.5);

			int end = game.WaitFor("game AudioSource: plays result", clip);
			// Bet cells are named light then animal, both zero-based, so light 2 animal 3 is
			// "bet12 GUITexture".
			var screen = game.ScreenWhere(s => s.GetValueOrDefault("bet" + (light-1) + (animal-1) + " GUITexture") == "betlight");
			Assert.Equal(new[] { baseWin, "0", "0" }, new[] { screen["base GUIText"], screen["item GUIText"], screen["award GUIText"] });
			Assert.DoesNotContain(screen.Keys, k => k.StartsWith("celebrate"));
			game.ScreenWhere(s => s["camera Camera"] == "field of view 60", 5);

			from = game.WaitFor("Forest: betting phase", end);
			game.ScreenWhere(s => !s.ContainsKey("resultscreen GUITexture"), 5);
			// Once betting resumes, the result screen goes and no cell stays lit for the next 0.6
			// s.
			Assert.All(game.Screens(0.6), s => Assert.DoesNotContain("betlight", s.Values));
		}
	}
}

// The game's rules, on one scene of the example's built in this process.
public class RuleTests
{
	/// <summary>
	/// A static constructor runs once per type, so every test in the class shares one built scene
	/// and its state.
	/// </summary>
	static RuleTests()
	{
		Scene.Build();
	}

	// v points at ring slot `slot`, 15 degrees a slot.
	static void AtSlot(int slot, Vector3 v)
	{
		// Atan2(x, z) is the angle from +z towards +x. The slot's angle is subtracted and the
		// difference is wrapped into -180 to 180. For slot 0 and a vector at 359.8 degrees,
		// Repeat(539.8, 360) - 180 = -0.2, which is within half a degree.
		Assert.InRange(Mathf.Repeat(Mathf.Atan2(v.x, v.z)*Mathf.Rad2Deg - slot*15 + 180, 360) - 180, -0.5f, 0.5f);
	}

	[Fact]
	public void PointerStopsOnTheResultSlotWithTheResultAnimalUnderIt()
	{
		// Slot 0 checks the wrap at zero degrees. Each case writes a normal round with light 2 and
		// the given animal and slot directly into ZYDefines.
		foreach( (int slot, int animal) in new[] { (7, 3), (20, 1), (0, 4) } )
		{
			ZYDefines.zyResult.nMode = SpecialMode.Normal;
			ZYDefines.zyResult.nBonus = 1;
			ZYDefines.zyResult.nLights[0] = 2;
			ZYDefines.zyResult.nAnimals[0] = animal;
			ZYDefines.zyResult.nWheelPos[0] = slot;
			ZYDefines.zyGameState = ZYGameState.BeginRound;
			// Frames run until the round reaches WaitRound, at most 400 frames 15 ms apart, which
			// is about 6 s or more. The assertion after the loop fails if WaitRound is never
			// reached.
			for( int i=0; i<400 && ZYDefines.zyGameState != ZYGameState.WaitRound; i++ )
			{
				Application.RunFrame();
				Thread.Sleep(15);
			}
			Assert.Equal(ZYGameState.WaitRound, ZYDefines.zyGameState);
			// Rotating forward by the pointer's world rotation gives the direction the pointer
			// faces.
			Vector3 pointer = ZYPointerController.main.transform.rotation * Vector3.forward;
			AtSlot(slot, pointer);
			AtSlot(slot, ZYLightController.main.gbjLights[slot].transform.position);
			// Ordering by the negative dot product of each animal's unit position with the pointer
			// picks the animal whose direction is closest to the pointer's.
			Transform under = ZYStandController.main.tranAnimals.OrderBy(t => -Vector3.Dot(t.position.normalized, pointer)).First();
			AtSlot(slot, under.position);
			Assert.Equal("animal" + animal, under.gameObject.name);
		}
	}

	[Fact]
	public void CameraViewportIsItsRectOnTheRequestedScreen()
	{
		Application.RunFrame();
		Rect r = ZYCameraController.main.camera.rect;
		Assert.Equal(new[] { 0f, 0f, 1f, 1f }, new[] { r.x, r.y, r.width, r.height });
	}

	[Fact]
	public void AwardCardsWrapIndicesIntoTheAwards()
	{
		ZYAward card = new GameObject("card", typeof(TextMesh), typeof(ZYAward)).GetComponent<ZYAward>();
		int[] awards = ZYDefines.nAwards;
		// ^1 is the last award. Indices -1 and -3 count back from the end, and Length and Length +
		// 2 wrap to 0 and 2.
		foreach( (int n, int award) in new[] { (-1, awards[^1]), (-3, awards[^3]), (2, awards[2]), (awards.Length, awards[0]), (awards.Length + 2, awards[2]) } )
		{
			card.SetAward(n);
			Assert.Equal(award.ToString(), card.GetComponent<TextMesh>().text);
		}
	}

	[Fact]
	public void HistoryPutsTheRoundFirstAndDropsTheOldest()
	{
		ZYDefines.CreateHistory();
		// Clone copies the array but not the results in it, so Assert.Same below can check that
		// the old result objects themselves moved.
		ZYDefines.ZYResult[] old = (ZYDefines.ZYResult[])ZYDefines.zyHistory.Clone();
		ZYDefines.zyResult.nMode = SpecialMode.DoubleGun;
		ZYDefines.zyResult.nBonus = 2;
		ZYDefines.zyResult.nLights[0] = 3;
		ZYDefines.zyResult.nAnimals[0] = 4;
		ZYDefines.zyResult.nLights[1] = 1;
		ZYDefines.zyResult.nAnimals[1] = 2;
		ZYDefines.AddResultToHistory();
		ZYDefines.ZYResult first = ZYDefines.zyHistory[0];
		Assert.Equal(new[] { SpecialMode.DoubleGun, 2, 3, 1, 4, 2 }, new[] { first.nMode, first.nBonus, first.nLights[0], first.nLights[1], first.nAnimals[0], first.nAnimals[1] });
		// The length stays 10: each old result at i shifts to i + 1, and the last one, old[9], is
		// dropped.
		Assert.Equal(10, ZYDefines.zyHistory.Length);
		for( int i=1; i<10; i++ )
			Assert.Same(old[i-1], ZYDefines.zyHistory[i]);
	}
}
