/*
 * Destroys its effect object once its sound, child objects and own particle system have all
 * finished, checking each in that order.
 */
using System.Collections;
using UnityEngine;

public class EffectCleaner : MonoBehaviour
{
    private bool itsSelfEmitterFlag;

    // Start is called before the first frame update
    void Start()
    {
        // True when a ParticleSystem is attached; cleared when it stops.
        itsSelfEmitterFlag = gameObject.GetComponent<ParticleSystem>();
        StartCoroutine(TestSequence());
    }

    private IEnumerator TestSequence()
    {
        Transform thisTransform = transform;

        if (GetComponent<AudioSource>() is var thisAudio && thisAudio)
        {
            // Playback time scales with pitch: a 2 s clip at pitch 0.5 waits 4.02 s.
            yield return new WaitForSeconds((thisAudio.clip.length / thisAudio.pitch) + 0.02f);

            if (thisAudio.isPlaying)
            {
                LogHandler.DisplayLog("EffectCleaner: Timer over at " + gameObject.name);

                yield return new WaitWhile(() => thisAudio.isPlaying);
            }
        }

        while (0 < thisTransform.childCount)
        {
            yield return new WaitForSeconds(0.5f);
        }

        while (itsSelfEmitterFlag)
        {
            yield return new WaitForSeconds(0.5f);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Unity sends this only when the system's stop action is set to Callback.
    /// </summary>
    private void OnParticleSystemStopped()
    {
        itsSelfEmitterFlag = false;
    }

    /// <summary>
    /// Cancels the waiting and destroys the object at once.
    /// </summary>
    private void TerminalClear()
    {
        StopAllCoroutines();
        Destroy(gameObject);
    }
}
