/*
 * Plays four fixed sound effects, each clip at its own volume set in the Inspector, through one
 * shared AudioSource. Awake stores this component and its AudioSource in static fields, so any
 * code can call the static Play methods without holding a reference. Those calls work only after
 * an instance has woken, and the last instance to wake is the one used.
 */
using UnityEngine;
public class AudioClipPlayer0 : MonoBehaviour {
    [SerializeField]
    private AudioClip itsReadyClip;
    [SerializeField]
    private float itsReadyVolume;
    [SerializeField]
    private AudioClip itsSelectClip;
    [SerializeField]
    private float itsSelectVolume;
    [SerializeField]
    private AudioClip itsOpeningClip;
    [SerializeField]
    private float itsOpeningVolume;
    [SerializeField]
    private AudioClip itsPageClip;
    [SerializeField]
    private float itsPageVolume;
    /// <summary>
    /// Static so the Play methods can reach the clips; if a second player wakes, its clips and
    /// source replace these.
    /// </summary>
    private static AudioClipPlayer0 itsPlayerInstance;
    private static AudioSource itsAudio;
    private void Awake() {
        itsPlayerInstance = this;
        itsAudio = GetComponent<AudioSource>();
    }
    public static void PlayReady() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsReadyClip, itsPlayerInstance.itsReadyVolume);
    }
    public static void PlaySelect() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsSelectClip, itsPlayerInstance.itsSelectVolume);
    }
    public static void PlayOpening() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsOpeningClip, itsPlayerInstance.itsOpeningVolume);
    }
    public static void PlayPage() {
        itsAudio.PlayOneShot(itsPlayerInstance.itsPageClip, itsPlayerInstance.itsPageVolume);
    }
}
