/*
 * Fades a looping sound by the player's z offset from this object while active. StartNoise
 * restarts the fade from silence. StopNoise sets a target of -1, so the volume falls at 2 per
 * second until it drops below zero, which stops the sound.
 */
using UnityEngine;
using static UnityEngine.Mathf;
using static UnityEngine.Time;

public class ChamberNoiseFader : MonoBehaviour
{
  [SerializeField] private Transform itsPlayer;

  private Transform itsTransform;
  private AudioSource itsAudio;
  private float itsBaseVolume;
  private float itsVolumeRate;
  private float itsTargetRate;
  private bool itsActiveFlag;

  private void Awake()
  {
    itsTransform = transform;
    itsAudio = GetComponent<AudioSource>();
    itsBaseVolume = itsAudio.volume;
  }

  private void Update()
  {
    if(itsActiveFlag)
    {
      float theDistance = itsPlayer.localPosition.z - itsTransform.localPosition.z;

      // A negative target means a stop is under way, so distance no longer updates it.
      if(0 <= itsTargetRate)
      {
        if(-8.5f < theDistance)
        {
          itsTargetRate = 1f;
        }
        else if(-20.5f < theDistance)
        {
          // The target is linear between the bands: at -14.5 it is (-14.5 + 21) * 0.08 = 0.52, and
          // at -8.5 it reaches 1.
          itsTargetRate = (theDistance + 21f) * 0.08f;
        }
        else
        {
          itsTargetRate = 0f;
        }
      }

      if(itsVolumeRate != itsTargetRate)
      {
        if(itsVolumeRate < itsTargetRate)
        {
          itsVolumeRate = Min(itsVolumeRate + 2f * deltaTime, itsTargetRate);
        }
        else
        {
          itsVolumeRate = Max(itsVolumeRate - 2f * deltaTime, itsTargetRate);
        }

        if(0 <= itsVolumeRate)
        {
          itsAudio.volume = itsBaseVolume * itsVolumeRate;
        }
        else
        {
          itsActiveFlag = false;
          itsAudio.Stop();
        }
      }
    }
  }

  public void StartNoise()
  {
    itsVolumeRate = 0f;
    itsTargetRate = 1f;
    itsAudio.volume = 0f;
    if(!itsActiveFlag)
    {
      itsAudio.Play();
      itsActiveFlag = true;
    }
  }

  public void StopNoise()
  {
    // At zero volume there is nothing to fade, so the sound stops at once.
    if(0 < itsVolumeRate)
    {
      itsTargetRate = -1f;
    }
    else
    {
      itsActiveFlag = false;
      itsAudio.Stop();
    }
  }
}
