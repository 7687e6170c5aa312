/*
 * Create has to run once before DoShowResult, which writes the result's base, item and award into
 * the three labels it makes; being a ZYPanel, bIsOpen shows or hides the screen.
 */
using UnityEngine;

public class ZYResultScreenController : ZYPanel 
{
	GUIText guiBase;
	GUIText guiItem;
	GUIText guiAward;

	public void Create()
	{
		guiBase = CreateLabel("base", 0.55f);
		guiItem = CreateLabel("item", 0.45f);
		guiAward = CreateLabel("award", 0.35f);
	}

	GUIText CreateLabel(string sName, float y)
	{
		GameObject gbj = new GameObject(sName);
		gbj.transform.parent = transform;
		gbj.transform.localPosition = new Vector3(0.55f, y, 1);
		return gbj.AddComponent<GUIText>();
	}

	public void DoShowResult()
	{
		guiBase.text = ZYDefines.zyResult.nBase.ToString();
		guiItem.text = ZYDefines.zyResult.nItem.ToString();
		guiAward.text = ZYDefines.zyResult.nAward.ToString();
	}
}
