/*
 * Plays this object's AudioSource once at a volume that falls with distance, then destroys the
 * object. Volume is full up to 30 units away, falls linearly, and reaches silence at 150 units.
 */
using System.Collections;
using UnityEngine;
public class EchoSoundCaster : MonoBehaviour {
	[SerializeField] float	itsAudioVolume;
	private void Start()
	{
		StartCoroutine(EchoSequence());
	}
	private IEnumerator EchoSequence()
	{
		AudioSource	theAudio = GetComponent<AudioSource>();
		// The distance is measured before the 0.1 s wait, so the volume reflects where the object
		// was when it started.
		float	theDistance = PlayerDistanceOrigin2.GetDistance(transform);
		yield return new WaitForSeconds(0.1f);
		// 1.25 - d / 120 is clamped to 0..1. For example, at d = 90 the volume is half of
		// itsAudioVolume.
		theAudio.volume = itsAudioVolume * Mathf.Clamp01(1.25f - theDistance / 120);
		theAudio.Play();
		// The clip's playing time is its length divided by pitch, plus a small margin. A 2 s clip
		// at pitch 2 waits 1.02 s.
		yield return new WaitForSeconds(theAudio.clip.length / theAudio.pitch + 0.02f);
		if (theAudio.isPlaying) {
			// If the sound is still going after that time, the coroutine waits for it to finish
			// and logs, so the object is never destroyed mid-sound.
			yield return new WaitWhile(() => theAudio.isPlaying);
			LogHandler.DisplayLog("EchoSoundCaster: Timr over at " + gameObject.name);
		}
		Destroy(gameObject);
	}
}
