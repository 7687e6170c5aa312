/*
 * Drives the round flow from ZYDefines.zyGameState each frame. WaitBet counts down, BeginRound
 * waits for the special-mode intro, and Rounding ticks the stand and pointer. WaitRound flashes
 * each result, then starts the next one or ends the round, and EndRound routes to the award screen
 * or straight to results; Award waits for that screen to finish. fTimeCounter is the shared phase
 * timer, reset on transitions through ClearTimeCounter, and zyResult.nMode picks the pointer
 * effects, bet-button highlights and audio clips. Start reads connection settings from the command
 * line before starting ZYNetwork.
 */
using UnityEngine;

public class ZYGameController : MonoBehaviour 
{
	public static ZYGameController main;

	public ZYResultScreenController zyResultScreen;
	public ZYAwardScreenController zyAwardScreen;
	public ZYCountDown zyCountDown;
	float fTimeCounter;
	public GUITexture guiPleaseBet;
	public GUITexture guiStartGame;
	Color color;

	public Transform yunTran;
	public Vector3 yunLocalEulerAngles;

	public GameObject gbjWaitStart;

	public AudioClip audioClipWait;
	public AudioClip audioClipNormal;

	public AudioClip audioClipGun;
	public AudioClip audioClipDasanyuan;
	public AudioClip audioClipDasixi;
	public AudioClip audioClipLight;
	public AudioClip audioClipReward;
	public AudioClip audioClipResult;


	GUILayer guiLayer;

	void Awake()
	{
		main = this;
		// Set up in Awake so other components can use the result screen and rates from their
		// Start.
		zyResultScreen.Create();
		ZYDefines.InitRate();
		// Grey rgb with only alpha animated below; this one color value is shared by both GUI
		// fades.
		color.r = color.g = color.b = 0.5f;
		yunLocalEulerAngles.x = -90;
		yunLocalEulerAngles.z = 0;
	}

	void Start()
	{
		// GUILayer is disabled during the award screen, so the camera stops drawing its GUI
		// textures and texts.
		guiLayer = ZYCameraController.main.GetComponent<GUILayer>();
		// On bad args the app quits without connecting.
		if( !CommandLine() )
		{
			Application.Quit();
			return;
		}

		ZYNetwork.Start();
	}

	void OnApplicationQuit()
	{
		ZYNetwork.Stop();
	}

	public void PlayWaitAudio()
	{
		audio.Stop();
		audio.clip = audioClipWait;
		audio.Play();
	}

	bool CommandLine()
	{
		// Expects exactly 13 entries and reads values from positions 2, 4, 6, 8, 10 and 12; odd
		// positions are not checked. A failed check logs the position and returns false, leaving
		// fields already parsed written.
		string[] args = System.Environment.GetCommandLineArgs();
		if( args.Length != 13 )
		{
			Debug.LogError("Error Command Line Args Length : "+args.Length);
			return false;
		}
		if( args[2]==string.Empty )
		{
			Debug.LogError("Error Command Line Args 2 : "+args[2]);
			return false;
		}
		ZYDefines.zyInfo.sIp = args[2];
		
		if( !int.TryParse(args[4], out ZYDefines.zyInfo.iPort) )
		{
			Debug.LogError("Error Command Line Args 4 : "+args[4]);
			return false;
		}
		if( !int.TryParse(args[6], out ZYDefines.zyInfo.iUid) )
		{
			Debug.LogError("Error Command Line Args 6 : "+args[6]);
			return false;
		}
		if( !int.TryParse(args[8], out ZYDefines.zyInfo.iKey) )
		{
			Debug.LogError("Error Command Line Args 8 : "+args[8]);
			return false;
		}
		if( !int.TryParse(args[10], out ZYDefines.zyInfo.iChannelId) )
		{
			Debug.LogError("Error Command Line Args 10 : "+args[10]);
			return false;
		}
		if( !int.TryParse(args[12], out ZYDefines.zyInfo.iType) )
		{
			Debug.LogError("Error Command Line Args 12 : "+args[12]);
			return false;
		}
		return true;
	}

	public void PlayRoundAudio()
	{
		audio.Stop();
		// Gun and DoubleGun share one clip, as does each Dasanyuan and Dasixi pair; any unlisted
		// mode gets the normal clip.
		if( ZYDefines.zyResult.nMode == SpecialMode.Gun || ZYDefines.zyResult.nMode == SpecialMode.DoubleGun )
		{
			audio.clip = audioClipGun;
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasanyuan || ZYDefines.zyResult.nMode == SpecialMode.AddDasanyuan )
		{
			audio.clip = audioClipDasanyuan;
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasixi || ZYDefines.zyResult.nMode == SpecialMode.AddDasixi )
		{
			audio.clip = audioClipDasixi;
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Light )
		{
			audio.clip = audioClipLight;
		}
		else
		{
			audio.clip = audioClipNormal;
		}
		audio.Play();
	}

	public void PlayResultAudio()
	{
		audio.Stop();
		audio.clip = audioClipResult;
		audio.Play();
	}

	public void PlayRewardAudio()
	{
		audio.Stop();
		audio.clip = audioClipReward;
		audio.Play();
	}

	public void ClearTimeCounter()
	{
		fTimeCounter = 0;
	}

	public void SetTimeCounter(float f)
	{
		fTimeCounter = f;
	}
	
	void Update () 
	{
		fTimeCounter += Time.deltaTime;
		// The yun transform spins about y at 30 degrees per second, whatever the state.
		yunLocalEulerAngles.y += Time.deltaTime*30;
		yunTran.localEulerAngles = yunLocalEulerAngles;
		switch(ZYDefines.zyGameState)
		{
		case ZYGameState.WaitBet:
			zyCountDown.gameObject.SetActive(true);
			// Counts down from 31: at fTimeCounter 10.4 the cast truncates 20.6 to 20.
			zyCountDown.SetCountdown((int)(31-fTimeCounter));
			zyResultScreen.bIsOpen = false;
			if( fTimeCounter < 5 )
			{				
				guiPleaseBet.gameObject.SetActive(true);
				// The please-bet prompt fades over 5 seconds, so at 2.5 s its alpha is 0.5.
				color.a = Mathf.Lerp(1, 0, fTimeCounter/5);
				guiPleaseBet.color = color;
			}
			else
			{
				guiPleaseBet.gameObject.SetActive(false);
			}
			break;
			
		case ZYGameState.BeginRound:
			guiPleaseBet.gameObject.SetActive(false);
			guiStartGame.gameObject.SetActive(true);
			zyCountDown.gameObject.SetActive(false);
			// Reset on every frame of BeginRound so the round starts on the first result.
			ZYDefines.nResultIndex = 0;
		
			// In gun modes this stays false, retried each frame, until the cannon effect reports
			// the result mode; other modes pass at once.
			if( OnBeginRound() )
			{
				// Light mode refreshes the send-light count before the first result and again
				// after each one in WaitRound.
				if( ZYDefines.zyResult.nMode == SpecialMode.Light )
				{
					ZYPointerController.main.zySendLight.UpdateNum();
				}
				ZYStandController.main.StartRound();
				ZYPointerController.main.StartRound();
				ClearTimeCounter();
			}
			
			
			break;
		case ZYGameState.Rounding:
			if( ZYDefines.nResultIndex == 0 )
			{
				// The start-game prompt fades over 3 seconds, only while the first result is
				// running.
				if( fTimeCounter < 3 )
				{
					color.a = Mathf.Lerp(1, 0, fTimeCounter/3);
					guiStartGame.color = color;
				}
				else
				{
					guiStartGame.gameObject.SetActive(false);
				}
			}
			else
			{
				guiStartGame.gameObject.SetActive(false);
			}

			ZYStandController.main.DoRound();
			ZYPointerController.main.DoRound();
			break;
		case ZYGameState.WaitRound:
			// After the 2-second flash, move on to the next result or, once nBonus results are
			// shown, to EndRound.
			if( OnWaitRound() )
			{
				// The highlight uses nResultIndex before the increment, so it marks the result
				// just shown.
				OnShowFlashingBetbutton();
				ZYDefines.nResultIndex++;
				if( ZYDefines.zyResult.nMode == SpecialMode.Light )
				{
					ZYPointerController.main.zySendLight.UpdateNum();
				}
				// With nBonus 3, indices 0, 1 and 2 are shown; after the third wait the index is 3
				// and the round ends.
				if( ZYDefines.nResultIndex < ZYDefines.zyResult.nBonus )
				{
					ZYStandController.main.StartRound();
					ZYPointerController.main.StartRound();

					OnStartRound();
				}
				else
				{
					ZYDefines.zyGameState = ZYGameState.EndRound;
				}
				
				ClearTimeCounter();
			}
			break;
		case ZYGameState.EndRound:
			zyCountDown.gameObject.SetActive(false);
			// OnEndRound always returns true, so this branch runs on the first EndRound frame.
			if( OnEndRound() )
			{
				if( ZYDefines.zyResult.nAward != 0 )
				{
					ZYDefines.zyGameState = ZYGameState.Award;
					zyAwardScreen.Play();
					PlayRewardAudio();
					// Hidden while the award screen plays, and restored when it finishes in the
					// Award state.
					guiLayer.enabled = false;
				}
				else
				{
					// With no award, results open directly, with the result clip.
					ZYDefines.zyGameState = ZYGameState.ShowResult;
					zyResultScreen.bIsOpen = true;
					zyResultScreen.DoShowResult();
					PlayResultAudio();
				}
				ClearTimeCounter();
			}
			
			
			break;
		case ZYGameState.Award:
			zyCountDown.gameObject.SetActive(zyAwardScreen.zyAwardState == ZYAwardState.Wait);
			if( zyAwardScreen.zyAwardState == ZYAwardState.Wait )
			{
				// The award screen's Wait phase times out after 5 seconds; at its fTimeCounter 2.3
				// this shows floor(3.7) = 3.
				zyCountDown.SetCountdown(Mathf.FloorToInt(6-zyAwardScreen.fTimeCounter));
			}
			// isPlaying turns false once the award screen's Rotate phase sets End.
			if( !zyAwardScreen.isPlaying )
			{
				ZYDefines.zyGameState = ZYGameState.ShowResult;
				zyResultScreen.bIsOpen = true;
				zyResultScreen.DoShowResult();
				PlayResultAudio();
				guiLayer.enabled = true;
			}
			break;
		case ZYGameState.ShowResult:
			break;
		}
	}
	
	/// <summary>
	/// Returns whether the round can start now; Light mode opens the send-light display and falls
	/// through to true.
	/// </summary>
	bool OnBeginRound()
	{
		zyCountDown.gameObject.SetActive(false);
		if( ZYDefines.zyResult.nMode == SpecialMode.Gun || ZYDefines.zyResult.nMode == SpecialMode.DoubleGun )
		{
			ZYPointerController.main.zyPointer.bIsOpen = true;
			// Stops the cannon once its Update reports the mode matching the result; otherwise
			// starts it if idle and waits another frame.
			if( ZYPointerController.main.zyDapao.Update() == ZYDefines.zyResult.nMode )
			{
				ZYPointerController.main.zyDapao.Stop();
				return true;
			}
			else
			{
				if( !ZYPointerController.main.zyDapao.isPlaying )
					ZYPointerController.main.zyDapao.Play();
			}
			return false;
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasanyuan || ZYDefines.zyResult.nMode == SpecialMode.AddDasanyuan )
		{
			ZYPointerController.main.zyPointer.bIsOpen = true;
			ZYPointerController.main.zyDasanxuan.gameObject.SetActive(true);
			return true;
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasixi || ZYDefines.zyResult.nMode == SpecialMode.AddDasixi )
		{
			ZYPointerController.main.zyPointer.bIsOpen = true;
			ZYPointerController.main.zyDasixi.gameObject.SetActive(true);
			return true;
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Light )
		{
			ZYPointerController.main.zyPointer.bIsOpen = true;
			ZYPointerController.main.zySendLight.gameObject.SetActive(true);
			ZYPointerController.main.zySendLight.bIsOpen = true;
		}
		return true;
	}

	/// <summary>
	/// Called only for results after the first; Dasanyuan and Dasixi replay their effect for each
	/// result, while gun and light modes need nothing here.
	/// </summary>
	void OnStartRound()
	{
		if( ZYDefines.zyResult.nMode == SpecialMode.Gun || ZYDefines.zyResult.nMode == SpecialMode.DoubleGun )
		{
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasanyuan || ZYDefines.zyResult.nMode == SpecialMode.AddDasanyuan )
		{
			ZYPointerController.main.zyDasanxuan.Play();
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasixi || ZYDefines.zyResult.nMode == SpecialMode.AddDasixi )
		{
			ZYPointerController.main.zyDasixi.Play();
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Light )
		{
		}
	}

	/// <summary>
	/// Plays the sound for the current result; Dasanyuan passes 0 as the light and Dasixi passes 0
	/// as the animal.
	/// </summary>
	public void OnPlayAudio()
	{
		if( ZYDefines.zyResult.nMode == SpecialMode.Gun || ZYDefines.zyResult.nMode == SpecialMode.DoubleGun )
		{
			ZYSoundController.main.Play(ZYDefines.zyResult.nLights[ZYDefines.nResultIndex], ZYDefines.zyResult.nAnimals[ZYDefines.nResultIndex]);
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasanyuan || ZYDefines.zyResult.nMode == SpecialMode.AddDasanyuan )
		{
			ZYSoundController.main.Play(0, ZYDefines.zyResult.nAnimals[ZYDefines.nResultIndex]);
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasixi || ZYDefines.zyResult.nMode == SpecialMode.AddDasixi )
		{
			ZYSoundController.main.Play(ZYDefines.zyResult.nLights[ZYDefines.nResultIndex], 0);
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Light )
		{
			ZYSoundController.main.Play(ZYDefines.zyResult.nLights[ZYDefines.nResultIndex], ZYDefines.zyResult.nAnimals[ZYDefines.nResultIndex]);
		}
		else
		{
			ZYSoundController.main.Play(ZYDefines.zyResult.nLights[ZYDefines.nResultIndex], ZYDefines.zyResult.nAnimals[ZYDefines.nResultIndex]);
		}
	}
	
	/// <summary>
	/// Runs on each WaitRound frame: the result's wheel light flashes for the first 2 seconds, and
	/// normal mode moves the stand to the centre and the camera near. The camera setter restarts
	/// its move only on a change, so repeating it each frame keeps a single transition.
	/// </summary>
	bool OnWaitRound()
	{
		ZYLightController.main.PlayFlashing(fTimeCounter<2);
		if( ZYDefines.zyResult.nMode == SpecialMode.Gun || ZYDefines.zyResult.nMode == SpecialMode.DoubleGun )
		{
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasanyuan || ZYDefines.zyResult.nMode == SpecialMode.AddDasanyuan )
		{
			ZYPointerController.main.zyDasanxuan.Stop();
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasixi || ZYDefines.zyResult.nMode == SpecialMode.AddDasixi )
		{
			ZYPointerController.main.zyDasixi.Stop();
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Light )
		{
		}
		else
		{
			ZYPointerController.main.zyPointer.bIsOpen = true;
			ZYStandController.main.ToCenter(true);
			ZYCameraController.main.bIsNear = true;
		}
		return fTimeCounter > 2;
	}
	
	/// <summary>
	/// Undoes the per-mode setup from OnBeginRound and OnWaitRound; normal mode sends the stand and
	/// camera back.
	/// </summary>
	bool OnEndRound()
	{
		ZYPointerController.main.zyPointer.bIsOpen = false;
		if( ZYDefines.zyResult.nMode == SpecialMode.Gun || ZYDefines.zyResult.nMode == SpecialMode.DoubleGun )
		{
			ZYPointerController.main.zyDapao.gameObject.SetActive(false);
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasanyuan || ZYDefines.zyResult.nMode == SpecialMode.AddDasanyuan )
		{
			ZYPointerController.main.zyDasanxuan.gameObject.SetActive(false);
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasixi || ZYDefines.zyResult.nMode == SpecialMode.AddDasixi )
		{
			ZYPointerController.main.zyDasixi.gameObject.SetActive(false);
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Light )
		{
			ZYPointerController.main.zySendLight.bIsOpen = false;
			ZYPointerController.main.zySendLight.gameObject.SetActive(false);
		}
		else
		{
			ZYStandController.main.ToCenter(false);
			ZYCameraController.main.bIsNear = false;
		}
		return true;
	}

	void OnShowFlashingBetbutton()
	{
		// Result entries are 1-based light and animal numbers, as SetLightingAnimal expects.
		int uLight = ZYDefines.zyResult.nLights[ZYDefines.nResultIndex];
		int uAnimal = ZYDefines.zyResult.nAnimals[ZYDefines.nResultIndex];
		if( ZYDefines.zyResult.nMode == SpecialMode.Gun || ZYDefines.zyResult.nMode == SpecialMode.DoubleGun )
		{
			ZYBetButtonController.main.SetLightingAnimal(uLight, uAnimal);
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasanyuan || ZYDefines.zyResult.nMode == SpecialMode.AddDasanyuan )
		{
			// Dasanyuan lights the result animal under all three lights.
			ZYBetButtonController.main.SetLightingAnimal(1, uAnimal);
			ZYBetButtonController.main.SetLightingAnimal(2, uAnimal);
			ZYBetButtonController.main.SetLightingAnimal(3, uAnimal);
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Dasixi || ZYDefines.zyResult.nMode == SpecialMode.AddDasixi )
		{
			// Dasixi lights all four animals under the result light.
			ZYBetButtonController.main.SetLightingAnimal(uLight, 1);
			ZYBetButtonController.main.SetLightingAnimal(uLight, 2);
			ZYBetButtonController.main.SetLightingAnimal(uLight, 3);
			ZYBetButtonController.main.SetLightingAnimal(uLight, 4);
		}
		else if( ZYDefines.zyResult.nMode == SpecialMode.Light )
		{
			ZYBetButtonController.main.SetLightingAnimal(uLight, uAnimal);
		}
		else
		{
			ZYBetButtonController.main.SetLightingAnimal(uLight, uAnimal);
		}
	}
}
