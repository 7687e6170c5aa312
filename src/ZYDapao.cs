using UnityEngine;

/// <summary>
/// The cannon of the gun modes: it shows Gun and DoubleGun in turn for fTime seconds, then the
/// round's mode.
/// </summary>
public class ZYDapao : MonoBehaviour 
{
	public float fTime = 3;
	public bool isPlaying;
	float fStartTime;

	public void Play()
	{
		gameObject.SetActive(true);
		isPlaying = true;
		fStartTime = Time.time;
	}

	public void Stop()
	{
		isPlaying = false;
	}

	/// <summary>
	/// Returns the mode shown once the run is over, else -1. It reads the frame's time, so the
	/// engine's call and the game's call in one frame agree.
	/// </summary>
	public int Update()
	{
		if( !isPlaying )
			return -1;
		float f = Time.time - fStartTime;
		int nMode = f > fTime ? ZYDefines.zyResult.nMode : SpecialMode.Gun + Mathf.FloorToInt(f*4)%2;
		guiText.text = nMode == SpecialMode.DoubleGun ? "DoubleGun" : "Gun";
		return f > fTime ? nMode : -1;
	}
}
