using UnityEngine;
using System.Collections.Generic;

public static class ZYDefines
{
	public class ZYInfo
	{
		public string sIp = string.Empty;
		public int iPort;
		public int iUid;
		public int iKey;
		public int iChannelId;
		public int iType;
	}

	/// <summary>
	/// A round's result; a history entry keeps the first two lights and animals.
	/// </summary>
	public class ZYResult
	{
		public int nBase;
		public int nItem;
		public int nAward;
		public int nMode;
		public int nBonus;
		public int[] nLights;
		public int[] nAnimals;
		public int[] nWheelPos;

		public ZYResult(int n)
		{
			nLights = new int[n];
			nAnimals = new int[n];
			nWheelPos = new int[n];
		}
	}

	public static ZYInfo zyInfo = new ZYInfo();
	// A game joined mid-round waits for the next betting phase.
	public static ZYGameState zyGameState = ZYGameState.WaitStart;
	public static ZYResult zyResult = new ZYResult(8);
	public static int nResultIndex;

	// The light id of each of the 24 ring slots.
	public static int[] nLights = new int[24];
	public static int[][] nRate;
	public static int[][] nBet;
	public static int[][] nTotalBet;
	public static int[] nAwards = { 500, 1000, 2000, 5000, 10000, 20000 };
	public static ZYResult[] zyHistory;

	public static List<int> lstChips = new List<int>();
	public static int uChipIndex;

	public static void InitRate()
	{
		nRate = new int[3][];
		nBet = new int[3][];
		nTotalBet = new int[3][];
		for( int i=0; i<3; i++ )
		{
			nRate[i] = new int[4];
			nBet[i] = new int[4];
			nTotalBet[i] = new int[4];
		}
	}

	public static void CreateHistory()
	{
		zyHistory = new ZYResult[10];
		for( int i=0; i<zyHistory.Length; i++ )
		{
			zyHistory[i] = new ZYResult(2);
		}
	}

	/// <summary>
	/// Puts zyResult in front of the history; the oldest entry drops out.
	/// </summary>
	public static void AddResultToHistory()
	{
		for( int i=zyHistory.Length-1; i>0; i-- )
		{
			zyHistory[i] = zyHistory[i-1];
		}
		zyHistory[0] = new ZYResult(2);
		zyHistory[0].nMode = zyResult.nMode;
		zyHistory[0].nBonus = zyResult.nBonus;
		for( int i=0; i<2; i++ )
		{
			zyHistory[0].nLights[i] = zyResult.nLights[i];
			zyHistory[0].nAnimals[i] = zyResult.nAnimals[i];
		}
	}

	/// <summary>
	/// 1 red, 2 green, 3 yellow; any other id is an unlit black.
	/// </summary>
	public static Color GetColorByID(int nID)
	{
		if( nID == 1 )
			return Color.red;
		if( nID == 2 )
			return Color.green;
		if( nID == 3 )
			return Color.yellow;
		return Color.black;
	}
}
