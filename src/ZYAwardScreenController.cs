/*
 * Runs an award sequence as a state machine timed by fTimeCounter. Play resets six cards and
 * starts Ani, where a logo slides in and out. Wait lets the player pick a card by mouse ray, or
 * picks one once it times out. Rotate flips the picked card, then the rest, and after 3 seconds
 * sets End and hides the screen. ZYGameController polls isPlaying and reads zyAwardState and
 * fTimeCounter for its countdown.
 */
using UnityEngine;

public class ZYAwardScreenController : MonoBehaviour 
{
	public ZYAward[] zyAwards = new ZYAward[6];
	public GUITexture guiAwardLogo;
	Vector3 guiAwardLogoPos = Vector3.zero;
	public float fTimeCounter;
	public ZYAwardState zyAwardState = ZYAwardState.End;

	public bool isPlaying { get { return ZYAwardState.End!=zyAwardState; } }

	public ZYAward zyAwardsSelect;
	int nSelectedIndex;

	public void Play()
	{
		if( zyAwardState != ZYAwardState.End )
			return;
		zyAwardState = ZYAwardState.Ani;
		fTimeCounter = 0;
		gameObject.SetActive(true);
		zyAwardsSelect.gameObject.SetActive(false);
		for( int i=0; i<6; i++ )
		{
			zyAwards[i].transform.localEulerAngles = new Vector3(-90, 0, 0);
			zyAwards[i].SetPosition(i);
			zyAwards[i].gameObject.SetActive(false);
		}
	}

	void Start () 
	{
		guiAwardLogoPos.y = 0.5f;
		guiAwardLogoPos.z = 0;
		guiAwardLogo.gameObject.SetActive(false);
	}

	void Update () 
	{
		fTimeCounter += Time.deltaTime;
		if( zyAwardState == ZYAwardState.Ani )
		{
			guiAwardLogo.gameObject.SetActive(true);
			if( fTimeCounter < 1 )
			{
				float p = 1-fTimeCounter;
				// Ease-out slide from the right to the centre: at fTimeCounter 0.5, p is 0.5 and x
				// is Lerp(1.5, 0.5, 0.875) = 0.625.
				guiAwardLogoPos.x = Mathf.Lerp(1.5f, 0.5f, 1.0f-p*p*p);
			}
			else if( fTimeCounter < 2 )
			{
				float p = fTimeCounter - 1;
				// Ease-in slide from the centre to the left: at fTimeCounter 1.5, p is 0.5 and x
				// is 0.5 - 0.125 = 0.375.
				guiAwardLogoPos.x = Mathf.Lerp(0.5f, -0.5f, p*p*p);
			}
			else
			{
				fTimeCounter-=2;
				zyAwardState = ZYAwardState.Wait;
				for( int i=0; i<6; i++ )
				{
					zyAwards[i].gameObject.SetActive(true);
					guiAwardLogo.gameObject.SetActive(false);
				}
			}
			guiAwardLogo.transform.localPosition = guiAwardLogoPos;
		}
		else if( zyAwardState == ZYAwardState.Wait )
		{
			nSelectedIndex = DoSelecting();
			// A click only counts while the mouse is over a card; after about 5 seconds of waiting
			// a card is chosen at random instead.
			if( ((nSelectedIndex>=0) && Input.GetMouseButtonUp(0)) || (fTimeCounter>5) )
			{
				fTimeCounter = 0;
				zyAwardState = ZYAwardState.Rotate;
				zyAwardsSelect.gameObject.SetActive(false);
				if( nSelectedIndex<0 )
					nSelectedIndex = Mathf.FloorToInt(Random.value*6);
				int n = GetIndexByAward(ZYDefines.zyResult.nAward);
				for( int i=0; i<6; i++ )
				{
					if( i==nSelectedIndex )
					{
						zyAwards[i].SetAward(n);
					}
					else
					{
						// Cards that weren't chosen show the winning index shifted by a random
						// offset, while the chosen card gets the real award.
						zyAwards[i].SetAward(n+Mathf.FloorToInt(Random.value*6)-3);
					}
				}
			}
		}
		else  if( zyAwardState == ZYAwardState.Rotate )
		{
			if( fTimeCounter < 0.5f )
			{
				// The chosen card turns from 0 to -180 degrees over the first half second, and the
				// others turn during the next half; at 0.75 s they are at -90.
				zyAwards[nSelectedIndex].transform.localEulerAngles = new Vector3(-90, Mathf.Lerp(0,-180,fTimeCounter*2), 0);
			}
			else if( fTimeCounter < 1 )
			{
				for( int i=0; i<6; i++ )
				{
					if( i!=nSelectedIndex )
					{
						zyAwards[i].transform.localEulerAngles = new Vector3(-90, Mathf.Lerp(0,-180,fTimeCounter*2-1), 0);
					}
					
				}
				zyAwardsSelect.SetPosition(nSelectedIndex);
				zyAwardsSelect.gameObject.SetActive(true);
			}
			else if( fTimeCounter > 3 )
			{
				zyAwardState = ZYAwardState.End;
				gameObject.SetActive(false);
			}
		}
	}

	int GetIndexByAward(int n)
	{
		for( int i=0; i<ZYDefines.nAwards.Length; i++ )
		{
			if( ZYDefines.nAwards[i] == n )
				return i;
		}
		return -1;
	}

	int DoSelecting()
	{
		print("DoSelecting1");
		Ray ray = ZYCameraController.main.camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit rh;
		if( Physics.Raycast(ray, out rh, 10) )
		{
			print("DoSelecting2");
			for( int i=0; i<6; i++ )
			{
				if( rh.collider == zyAwards[i].collider )
				{
					zyAwardsSelect.gameObject.SetActive(true);
					zyAwardsSelect.SetPosition(i);
					return i;
				}
			}
		}
		zyAwardsSelect.gameObject.SetActive(false);
		return -1;
	}
}
