/*
 * Builds a 3 by 4 grid of bet buttons, indexed by light and then animal, ticks each one every
 * frame, and pushes rates, bets and highlight flags into them from ZYDefines.
 */
using UnityEngine;

public class ZYBetButtonController : MonoBehaviour 
{
	public static ZYBetButtonController main;

	ZYBetButton[][] zyButtons = new ZYBetButton[3][];

	void Awake()
	{
		main = this;
	}

	void Start () 
	{
		for( int i=0; i<zyButtons.Length; i++ )
		{
			zyButtons[i] = new ZYBetButton[4];
			for( int j=0; j<zyButtons[i].Length; j++ )
			{
				zyButtons[i][j] = ZYBetButton.Instantiate(i, j, transform);
			}
		}
	}

	public void UpdateRate()
	{
		for( int i=0; i<zyButtons.Length; i++ )
		{
			for( int j=0; j<zyButtons[i].Length; j++ )
			{
				// Copies from ZYDefines.nRate, which must be at least 3 by 4 to match the grid.
				zyButtons[i][j].Rate = ZYDefines.nRate[i][j];
			}
		}
	}

	void Update () 
	{
		for( int i=0; i<zyButtons.Length; i++ )
		{
			for( int j=0; j<zyButtons[i].Length; j++ )
			{
				zyButtons[i][j].DoUpdate();
			}
		}
	}

	public void UpdateBet ()
	{
		for( int i=0; i<3; i++ )
		{
			for( int j=0; j<4; j++ )
			{
				zyButtons[i][j].Bet = ZYDefines.nBet[i][j];
			}
		}
	}

	public void ClearLightingAnimal()
	{
		for( int i=0; i<zyButtons.Length; i++ )
		{
			for( int j=0; j<zyButtons[i].Length; j++ )
			{
				zyButtons[i][j].isLighting = false;
			}
		}
	}

	public void SetLightingAnimal(int uLight, int uAnimal )
	{
		// Takes 1-based indices, so light 2 and animal 3 highlight zyButtons[1][2];
		// ClearLightingAnimal resets every highlight.
		zyButtons[uLight-1][uAnimal-1].isLighting = true;
	}
}
