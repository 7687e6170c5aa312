/*
 * Each icon keeps only its index into ZYDefines.zyHistory, so after the history shifts, SetResult
 * has to be called again for the icon to show its new entry.
 */
using UnityEngine;

public class ZYHistoryIcon : MonoBehaviour 
{
	int uIndex;

	public static ZYHistoryIcon Instantiate(int i, Transform parent)
	{
		GameObject gbj = Instantiate(Resources.Load("Prefabs/history"), Vector3.zero, Quaternion.identity) as GameObject;
		ZYHistoryIcon icon = gbj.GetComponent<ZYHistoryIcon>();
		gbj.name = "history" + i;
		gbj.transform.parent = parent;
		// Icons step 0.045 across from 0.3, so icon 9 sits at 0.705, near the top.
		gbj.transform.localPosition = new Vector3(0.3f + i*0.045f, 0.95f, 0);
		gbj.transform.localScale = Vector3.zero;
		icon.guiTexture.pixelInset = new Rect(-20, -20, 40, 40);
		icon.uIndex = i;
		return icon;
	}

	/// <summary>
	/// Shows the entry's first animal tinted by its light; an empty entry shows nothing.
	/// </summary>
	public void SetResult()
	{
		ZYDefines.ZYResult zy = ZYDefines.zyHistory[uIndex];
		guiTexture.enabled = zy.nAnimals[0] != 0;
		guiTexture.texture = (Texture)Resources.Load("Textures/Animal/animal" + zy.nAnimals[0]);
		guiTexture.color = ZYDefines.GetColorByID(zy.nLights[0]);
	}
}
