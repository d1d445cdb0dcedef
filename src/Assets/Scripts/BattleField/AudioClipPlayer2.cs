/*
 * Plays one of six fixed sound effects through a single shared AudioSource, each with its own clip
 * and volume set in the Inspector. Awake stores this component and the AudioSource on its
 * GameObject in static fields, and every static Play method reads both. The methods can therefore
 * only be called after an instance has woken, and a later instance's Awake replaces the earlier
 * one.
 */
using UnityEngine;

public class AudioClipPlayer2 : MonoBehaviour
{
	[SerializeField]
	AudioClip	itsConsoleClip;
	[SerializeField]
	float		itsConsoleVolume;
	[SerializeField]
	AudioClip	itsReadyClip;
	[SerializeField]
	float		itsReadyVolume;
	[SerializeField]
	AudioClip	itsSelectClip;
	[SerializeField]
	float		itsSelectVolume;
	[SerializeField]
	AudioClip	itsWarpClip;
	[SerializeField]
	float		itsWarpVolume;
	[SerializeField]
	AudioClip	itsThrowWreckClip;
	[SerializeField]
	float		itsThrowWreckVolume;
	[SerializeField]
	AudioClip	itsFullLoadClip;
	[SerializeField]
	float		itsFullLoadVolume;
	static AudioClipPlayer2 itsPlayerInstance;
	/// <summary>
	/// Shared by all Play methods. PlayOneShot lets a new effect start without cutting off one that
	/// is still playing.
	/// </summary>
	static AudioSource		itsAudio;

	void Awake ()
	{
		itsPlayerInstance = this;
		itsAudio = GetComponent<AudioSource> ();
	}

	public static void PlayConsole ()
	{
		itsAudio.PlayOneShot (itsPlayerInstance.itsConsoleClip, itsPlayerInstance.itsConsoleVolume);
	}
	
	public static void PlayReady ()
	{
		itsAudio.PlayOneShot (itsPlayerInstance.itsReadyClip, itsPlayerInstance.itsReadyVolume);
	}
	
	public static void PlaySelect ()
	{
		itsAudio.PlayOneShot (itsPlayerInstance.itsSelectClip, itsPlayerInstance.itsSelectVolume);
	}
	
	public static void PlayWarp ()
	{
		itsAudio.PlayOneShot (itsPlayerInstance.itsWarpClip, itsPlayerInstance.itsWarpVolume);
	}
	
	public static void PlayThrowWreck ()
	{
		itsAudio.PlayOneShot (itsPlayerInstance.itsThrowWreckClip, itsPlayerInstance.itsThrowWreckVolume);
	}
	
	public static void PlayFullLoad ()
	{
		itsAudio.PlayOneShot (itsPlayerInstance.itsFullLoadClip, itsPlayerInstance.itsFullLoadVolume);
	}
}
