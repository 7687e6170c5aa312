/*
 * Plays the clips for a result's light and animal on this object's one AudioSource, by 1-based id.
 */
using UnityEngine;

public class ZYSoundController : MonoBehaviour 
{
	public static ZYSoundController main;
	public AudioClip[] audioClipLights = new AudioClip[3];
	public AudioClip[] audioClipAnimals = new AudioClip[4];

	void Awake()
	{
		main = this;
	}

	/// <summary>
	/// Both arguments are 1-based; 0 skips that clip.
	/// </summary>
	public void Play(int uLight, int uAnimal)
	{
		// Play(2, 0) plays audioClipLights[1] only.
		if( uLight != 0 )
			audio.PlayOneShot(audioClipLights[uLight-1]);
		if( uAnimal != 0 )
			audio.PlayOneShot(audioClipAnimals[uAnimal-1]);
	}
}
