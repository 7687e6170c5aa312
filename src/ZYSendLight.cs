using UnityEngine;

public class ZYSendLight : ZYPanel 
{
	/// <summary>
	/// Shows how many lights of the Light mode are still to come.
	/// </summary>
	public void UpdateNum()
	{
		guiText.text = (ZYDefines.zyResult.nBonus - ZYDefines.nResultIndex).ToString();
	}
}
