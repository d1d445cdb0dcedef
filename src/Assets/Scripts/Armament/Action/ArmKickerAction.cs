/*
 * Fires shots in turn from eight ParticleEmitterMotor emitters, four per second while the trigger
 * is held. StartArmament clones the FireEmitter child seven times at the same pose. TriggerOn and
 * TriggerOff set the fire flag, and a FireSequence coroutine fires the current emitter and moves
 * to the next one.
 */
using System.Collections;
using UnityEngine;

public class ArmKickerAction : ArmamentAction
{
    /// <summary>
    /// Eight slots, filled in StartArmament: index 0 is the original FireEmitter and 1–7 are its
    /// clones.
    /// </summary>
    ParticleEmitterMotor[] itsEmitterMotor =
    {
        null, null, null, null,
        null, null, null, null
    };
    AudioSource  itsAudio;
    /// <summary>
    /// Next emitter to fire; kept between bursts, so a new burst carries on where the last one
    /// stopped.
    /// </summary>
    int          itsCurrentEmitter;

    bool         itsFireFlag;
    /// <summary>
    /// Set while a FireSequence loop is running.
    /// </summary>
    bool         itsBusyFlag;

    protected override void SetupArmament()
    {
        itsAudio  = GetComponent<AudioSource>();
    }

    protected override void StartArmament()
    {
        var theEmitters = new Transform[8];

        var theFireEmitter = itsTransform.Find("FireEmitter");
        var theFireObject = theFireEmitter.gameObject;
        var thePosition = theFireEmitter.position;
        var theRotation = theFireEmitter.rotation;
        theEmitters[0] = theFireEmitter;
        for (int i = 1; i < 8; i++)
        {
            theEmitters[i] = Instantiate(theFireObject, thePosition, theRotation, itsTransform).transform;
        }

        for (int i = 0; i < 8; i++)
        {
            ParticleSystemUtil.SetCollisionLayer(theEmitters[i].GetComponent<ParticleSystem>(), itsTargetLayer);
            itsEmitterMotor[i] = theEmitters[i].GetComponent<ParticleEmitterMotor>();
        }
    }

    protected override void TriggerOn()
    {
        if (itsFireFlag == false)
        {
            itsFireFlag   = true;
            SendBusySignal(true);
            StartCoroutine(FireSequence());
        }
    }
    protected override void TriggerOff()
    {
        if (itsFireFlag)
        {
            itsFireFlag   = false;
            SendBusySignal(false);
        }
    }

    IEnumerator FireSequence()
    {
        // A re-press during the 0.25 s wait after release starts a second coroutine while the
        // first is still running. This guard makes the new one exit at once, and the first keeps
        // going because the fire flag is set again.
        if (itsBusyFlag == false)
        {
            itsBusyFlag = true;
            while (itsFireFlag)
            {
                itsAudio.Play();
                itsEmitterMotor[itsCurrentEmitter].ParticleFire();
                // Wraps from 7 back to 0, so each emitter fires once every 2 s.
                if (itsCurrentEmitter < 7)
                {
                    itsCurrentEmitter++;
                }
                else
                {
                    itsCurrentEmitter = 0;
                }

                yield return new WaitForSeconds(0.25f);
            }

            itsBusyFlag = false;
        }
    }

    public override bool GetStatus()
    {
        return itsFireFlag;
    }
    public override int GetArmamentId()
    {
        return 98;
    }
    public override string GetDisplayName()
    {
        return "Kicker";
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(48f, 0f, 1.9f, 0.0f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[]{5, 9999, 9999, 9999, 9999};
    }
}
