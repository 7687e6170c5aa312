using UnityEngine;

public class ZYPointerController : MonoBehaviour 
{
	public static ZYPointerController main;
	public ZYPanel zyPointer;
	public ZYDapao zyDapao;
	public Animation zyDasanxuan;
	public Animation zyDasixi;
	public ZYSendLight zySendLight;
	// Seconds a turn takes; the stand turns in the same time.
	public float fTime = 3;
	float fFrom;
	float fTo;
	float fTimeCounter;

	void Awake()
	{
		main = this;
	}

	/// <summary>
	/// Turns two whole turns and on to the ring slot of the result, 15 degrees a slot.
	/// </summary>
	public void StartRound()
	{
		ZYDefines.zyGameState = ZYGameState.Rounding;
		fFrom = Mathf.Repeat(fTo, 360);
		fTo = ZYDefines.zyResult.nWheelPos[ZYDefines.nResultIndex]*15 + 720;
		fTimeCounter = 0;
	}

	public void DoRound()
	{
		fTimeCounter += Time.deltaTime;
		// Ease-out over fTime: fast at first, slowing as it reaches the slot.
		float p = 1-Mathf.Clamp01(fTimeCounter/fTime);
		transform.localEulerAngles = new Vector3(0, Mathf.Lerp(fFrom, fTo, 1-p*p*p), 0);
		if( p == 0 )
		{
			ZYGameController.main.OnPlayAudio();
			// The flash that follows times itself from here.
			ZYGameController.main.ClearTimeCounter();
			ZYDefines.zyGameState = ZYGameState.WaitRound;
		}
	}
}
