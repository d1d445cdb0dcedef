/*
 * Plays a fixed set of short sound effects through one AudioSource, reachable from anywhere
 * through static methods. Awake stores this component and its AudioSource in static fields. Each
 * Play method reads one clip and its volume from the stored instance's inspector fields and passes
 * them to PlayOneShot. Awake must have run before any Play call, because until then both static
 * fields are null. If several instances exist, the last one to wake overwrites the static fields.
 */
using UnityEngine;

public class AudioClipPlayer1 : MonoBehaviour
    {
    /// <summary>
    /// Shared by every static Play method; it gives access to the per-clip fields set in the
    /// inspector.
    /// </summary>
    static private AudioClipPlayer1 itsPlayerInstance ;
    /// <summary>
    /// The object must carry an AudioSource, because every Play method calls through this
    /// reference.
    /// </summary>
    static private AudioSource      itsAudio ;

    /// <summary>
    /// Each clip is paired with a volume that PlayOneShot uses as its volumeScale, which multiplies
    /// the source's own volume; a volume of 0 leaves the clip silent.
    /// </summary>
    [SerializeField] AudioClip  itsConsoleClip ;
    [SerializeField] float      itsConsoleVolume ;
    [SerializeField] AudioClip  itsReadyClip ;
    [SerializeField] float      itsReadyVolume ;
    [SerializeField] AudioClip  itsSelectClip ;
    [SerializeField] float      itsSelectVolume ;
    [SerializeField] AudioClip  itsDoorClip ;
    [SerializeField] float      itsDoorVolume ;

    [SerializeField] AudioClip  itsPlacardClip ;
    [SerializeField] float      itsPlacardVolume ;
    /// <summary>
    /// The movement-speed cues come in three variants, up, down and fix, and each has its own clip
    /// and volume.
    /// </summary>
    [SerializeField] AudioClip  itsMoveSpeedUpClip ;
    [SerializeField] float      itsMoveSpeedUpVolume ;
    [SerializeField] AudioClip  itsMoveSpeedDnClip ;
    [SerializeField] float      itsMoveSpeedDnVolume ;
    [SerializeField] AudioClip  itsMoveSpeedFixClip ;
    [SerializeField] float      itsMoveSpeedFixVolume ;
    [SerializeField] AudioClip  itsLuckyClip ;
    [SerializeField] float      itsLuckyVolume ;
    [SerializeField] AudioClip  itsDeadendClip ;
    [SerializeField] float      itsDeadendVolume ;

    private void Awake()
        {
        AudioClipPlayer1.itsPlayerInstance  = this ;
        AudioClipPlayer1.itsAudio           = GetComponent<AudioSource>() ;
        }

    static public void PlayConsole()
        {
        // PlayOneShot layers the clip over whatever the source is already playing, so rapid
        // repeated calls overlap instead of restarting.
        AudioClipPlayer1.itsAudio.PlayOneShot ( 
            AudioClipPlayer1.itsPlayerInstance.itsConsoleClip,
            AudioClipPlayer1.itsPlayerInstance.itsConsoleVolume ) ;
        }

    static public void PlayReady()
        {
        AudioClipPlayer1.itsAudio.PlayOneShot ( 
            AudioClipPlayer1.itsPlayerInstance.itsReadyClip,
            AudioClipPlayer1.itsPlayerInstance.itsReadyVolume ) ;
        }

    static public void PlaySelect()
        {
        AudioClipPlayer1.itsAudio.PlayOneShot ( 
            AudioClipPlayer1.itsPlayerInstance.itsSelectClip,
            AudioClipPlayer1.itsPlayerInstance.itsSelectVolume ) ;
        }

    static public void PlayDoor()
        {
        AudioClipPlayer1.itsAudio.PlayOneShot ( 
            AudioClipPlayer1.itsPlayerInstance.itsDoorClip,
            AudioClipPlayer1.itsPlayerInstance.itsDoorVolume ) ;
        }

    static public void PlayPlacard()
        {
        AudioClipPlayer1.itsAudio.PlayOneShot ( 
            AudioClipPlayer1.itsPlayerInstance.itsPlacardClip,
            AudioClipPlayer1.itsPlayerInstance.itsPlacardVolume ) ;
        }

    static public void PlayMoveSpeedUp()
        {
        AudioClipPlayer1.itsAudio.PlayOneShot ( 
            AudioClipPlayer1.itsPlayerInstance.itsMoveSpeedUpClip,
            AudioClipPlayer1.itsPlayerInstance.itsMoveSpeedUpVolume ) ;
        }

    static public void PlayMoveSpeedDn()
        {
        AudioClipPlayer1.itsAudio.PlayOneShot ( 
            AudioClipPlayer1.itsPlayerInstance.itsMoveSpeedDnClip,
            AudioClipPlayer1.itsPlayerInstance.itsMoveSpeedDnVolume ) ;
        }

    static public void PlayMoveSpeedFix()
        {
        AudioClipPlayer1.itsAudio.PlayOneShot ( 
            AudioClipPlayer1.itsPlayerInstance.itsMoveSpeedFixClip,
            AudioClipPlayer1.itsPlayerInstance.itsMoveSpeedFixVolume ) ;
        }

    static public void PlayLucky()
        {
        AudioClipPlayer1.itsAudio.PlayOneShot ( 
            AudioClipPlayer1.itsPlayerInstance.itsLuckyClip,
            AudioClipPlayer1.itsPlayerInstance.itsLuckyVolume ) ;
        }

    static public void PlayDeadend()
        {
        AudioClipPlayer1.itsAudio.PlayOneShot ( 
            AudioClipPlayer1.itsPlayerInstance.itsDeadendClip,
            AudioClipPlayer1.itsPlayerInstance.itsDeadendVolume ) ;
        }

    }
