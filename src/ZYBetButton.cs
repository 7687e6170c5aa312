/*
 * One cell of the bet grid: Instantiate builds the flashing button and its two labels from
 * resources, Rate and Bet write those labels, and DoUpdate, which the owner has to call each
 * frame, flashes it and sends a click as a bet while the game waits for bets. Light and animal are
 * kept 0-based and sent 1-based.
 */
using UnityEngine;

public class ZYBetButton : MonoBehaviour 
{
	int uLight;
	int uAnimal;
	GUIText guiRate;
	GUIText guiBet;
	Texture texNormal;
	Texture texLight;
	public bool isLighting;

	public int Rate
	{
		set
		{
			guiRate.text = "x" + value;
		}
	}

	public int Bet
	{
		set
		{
			guiBet.text = value.ToString();
		}
	}

	/// <summary>
	/// Placed as ZYBetInfoController.Instantiate places the bet labels, a 60x60 pixel button.
	/// </summary>
	public static ZYBetButton Instantiate(int uLight, int uAnimal, Transform parent)
	{
		GameObject gbj = Instantiate(Resources.Load("Prefabs/betbutton"), Vector3.zero, Quaternion.identity) as GameObject;
		ZYBetButton btn = gbj.GetComponent<ZYBetButton>();
		gbj.name = "bet" + uLight.ToString() + uAnimal.ToString();
		gbj.transform.parent = parent;
		// Light steps x by 0.064 and animal steps y down by 0.09: light 2, animal 3 sits at (0.96,
		// 0.456).
		gbj.transform.localPosition = new Vector3(uLight * 0.064f + 0.832f, 0.726f - uAnimal*0.09f, 0);
		gbj.transform.localScale = Vector3.zero;
		btn.guiTexture.pixelInset = new Rect(-30, -30, 60, 60);
		btn.texNormal = btn.guiTexture.texture = (Texture)Resources.Load("Textures/betbutton");
		btn.texLight = (Texture)Resources.Load("Textures/betlight");
		btn.uLight = uLight;
		btn.uAnimal = uAnimal;
		btn.guiRate = btn.CreateLabel("rate");
		btn.guiBet = btn.CreateLabel("mybet");
		// Bet can only be set once CreateLabel has made guiBet.
		btn.Bet = 0;
		return btn;
	}

	GUIText CreateLabel(string sName)
	{
		GameObject gbj = new GameObject(gameObject.name + sName);
		gbj.transform.parent = transform;
		gbj.transform.localPosition = new Vector3(0, 0, 1);
		return gbj.AddComponent<GUIText>();
	}

	/// <summary>
	/// A lit button flashes; a left click on it while betting bets the chip on its light and animal.
	/// </summary>
	public void DoUpdate()
	{
		guiTexture.texture = isLighting && Mathf.Repeat(Time.time, 0.5f) < 0.25f ? texLight : texNormal;
		if( ZYDefines.zyGameState == ZYGameState.WaitBet && Input.GetMouseButtonUp(0) && guiTexture.HitTest(Input.mousePosition) )
		{
			ZYNetwork.BetAnimal(uLight+1, uAnimal+1);
		}
	}
}
