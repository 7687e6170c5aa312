/*
 * Creates a 3 by 4 grid of text labels from the betinfo prefab and refreshes them from
 * ZYDefines.nTotalBet on UpdateBet.
 */
using UnityEngine;

public class ZYBetInfoController : MonoBehaviour 
{
	public static ZYBetInfoController main;

	GUIText[][] guiTexts = new GUIText[3][];
	
	void Awake()
	{
		main = this;
	}

	void Start () 
	{
		for( int i=0; i<guiTexts.Length; i++ )
		{
			guiTexts[i] = new GUIText[4];
			for( int j=0; j<guiTexts[i].Length; j++ )
			{
				guiTexts[i][j] = Instantiate(i, j, transform);
			}
		}
	}

	public GUIText Instantiate(int uLight, int uAnimal, Transform parent)
	{
		// These arguments resolve to Unity's Object.Instantiate, not to the method this call sits
		// in.
		GameObject gbj = Instantiate(Resources.Load("Prefabs/betinfo"), Vector3.zero, Quaternion.identity) as GameObject;
		GUIText text = gbj.GetComponent<GUIText>();
		gbj.name = uLight.ToString()+uAnimal.ToString();
		gbj.transform.parent = parent;
		// Columns step 0.064 per light and rows 0.09 per animal, so light 1, animal 2 sits at
		// (0.896, 0.546).
		gbj.transform.localPosition = new Vector3(uLight * 0.064f + 0.832f, 0.726f - uAnimal*0.09f, 1);
		gbj.transform.localRotation = Quaternion.identity;
		gbj.transform.localScale = Vector3.one;
		text.text = "0";
		return text;
	}

	public void UpdateBet ()
	{
		for( int i=0; i<3; i++ )
		{
			for( int j=0; j<4; j++ )
			{
				guiTexts[i][j].text = ZYDefines.nTotalBet[i][j].ToString();
			}
		}
	}
}
