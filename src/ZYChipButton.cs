using UnityEngine;

public class ZYChipButton : ZYButton 
{
	public override void OnStart()
	{
		base.OnStart();
		guiText.text = ZYDefines.lstChips[ZYDefines.uChipIndex].ToString();
	}

	/// <summary>
	/// A click steps to the next chip of lstChips, after the last back to the first.
	/// </summary>
	public override void OnUpdate()
	{
		base.OnUpdate();
		if( isLeft )
		{
			ZYDefines.uChipIndex = (ZYDefines.uChipIndex+1) % ZYDefines.lstChips.Count;
			guiText.text = ZYDefines.lstChips[ZYDefines.uChipIndex].ToString();
		}
	}
}
