/*
 * Plays its AudioSource on a loop with fades and counts the loops. Update detects a wrap when the
 * playback sample drops below the last one seen, then passes the new count to the loop signal.
 * PlayAudio and StopAudio each cancel any running fade first, so each new fade starts from the
 * current volume.
 */
using System.Collections;
using UnityEngine;

public class LoopAudio : MonoBehaviour
{
    AudioSource         itsAudio;
    float               itsBaseVolume;
    int                 itsLoopCount;
    int                 itsLastSample;
    System.Action<int>  itsLoopSignal;

    void Awake()
    {
        itsAudio        = GetComponent<AudioSource>();
        itsBaseVolume   = itsAudio.volume;
        itsAudio.loop   = true;
    }

    void Update()
    {
        if( itsAudio.isPlaying )
        {
            int theSample = itsAudio.timeSamples;
            if( theSample < itsLastSample )
            {
                itsLoopCount++;
                itsLoopSignal?.Invoke( itsLoopCount );
            }
            itsLastSample = theSample;
        }
    }

    public void PlayAudio( float theFadeTime )
    {
        StopAllCoroutines();
        // A play that arrives during a fade-out keeps the source running and fades back up without
        // resetting the loop count.
        if( ! itsAudio.isPlaying )
        {
            itsLoopCount    = 0;
            itsLastSample   = 0;
            itsAudio.volume = 0.0f;
            itsAudio.Play();
        }
        StartCoroutine( FadeSequence( itsBaseVolume, theFadeTime, false ) );
    }

    public void StopAudio( float theFadeTime )
    {
        StopAllCoroutines();
        if( itsAudio.isPlaying )
        {
            StartCoroutine( FadeSequence( 0.0f, theFadeTime, true ) );
        }
    }

    public void SetLoopSignal( System.Action<int> theLoopSignal )
    {
        itsLoopSignal = theLoopSignal;
    }

    IEnumerator FadeSequence( float theTargetVolume, float theFadeTime, bool theStopFlag )
    {
        // The rate is set from the base volume, so a full fade takes theFadeTime seconds and a
        // partial fade takes less; a time of 0 or less reaches the target in one step.
        float theSpeed = 0.0f < theFadeTime ? itsBaseVolume / theFadeTime : float.PositiveInfinity;
        while( itsAudio.volume != theTargetVolume )
        {
            itsAudio.volume = Mathf.MoveTowards( itsAudio.volume, theTargetVolume, theSpeed * Time.deltaTime );
            yield return null;
        }
        if( theStopFlag )
        {
            itsAudio.Stop();
            itsAudio.volume = itsBaseVolume;
        }
    }
}
