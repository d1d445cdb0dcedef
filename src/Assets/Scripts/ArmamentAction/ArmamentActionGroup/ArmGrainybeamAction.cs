/*
 * Fires repeatedly while the trigger is held, rotating through nine copies of one emitter.
 * StartArmament clones the scene's FireEmitter eight times and configures each copy's power rate,
 * collision layer and motor. TriggerOn sets itsFireFlag and starts FireSequence, which fires one
 * emitter and plays the sound every 0.1 seconds until TriggerOff clears the flag. itsBusyFlag
 * keeps a second coroutine from running alongside the first.
 */
using UnityEngine;
using System.Collections;

// Armament Action (Grainybeam)

public class ArmGrainybeamAction : ArmamentAction
{
    /// <summary>
    /// Fixed at 9 to match the loops in StartArmament and the wrap after index 8.
    /// </summary>
    private ParticleEmitterMotor[] itsEmitterMotor = new ParticleEmitterMotor[9];
    private AudioSource itsAudio;
    private int itsCurrentEmitter;
    private bool itsFireFlag;
    /// <summary>
    /// True while a FireSequence loop is running; it is separate from itsFireFlag, which tracks the
    /// trigger.
    /// </summary>
    private bool itsBusyFlag;

    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }


    protected override void StartArmament()
    {
        // Get Emitters
        Transform[] tmpEmitter = new Transform[9];
        Transform tmpFireEmitter = itsTransform.Find("FireEmitter");
        GameObject tmpEmitterObject = tmpFireEmitter.gameObject;
        Vector3 tmpPosition = tmpFireEmitter.position;
        Quaternion tmpRotation = tmpFireEmitter.rotation;

        // Create Emitters
        tmpEmitter[0] = tmpFireEmitter;

        for (int i = 1; i < 9; i++)
        {
            tmpEmitter[i] = Instantiate(tmpEmitterObject, tmpPosition, tmpRotation, itsTransform).transform;
        }

        // For All Emitters
        for (int i = 0; i < 9; i++)
        {
            // Produces FireEmitter0 through FireEmitter8 with no underscore, and the original is
            // renamed too.
            tmpEmitter[i].gameObject.name = "FireEmitter" + i.ToString();
            tmpEmitter[i].GetComponent<RadiusDamage>().SetPowerRate(itsRuntimeLevel);
            // Unlike Fireball, the collision layer is set on every emitter after cloning.
            ParticleSystemUtil.SetCollisionLayer(tmpEmitter[i].GetComponent<ParticleSystem>(), itsTargetLayer);
            itsEmitterMotor[i] = tmpEmitter[i].GetComponent<ParticleEmitterMotor>();
        }
    }


    // trigger on event
    protected override void TriggerOn()
    {
        if (!itsFireFlag)
        {
            itsFireFlag = true;
            SendBusySignal(true);  // v11.4
            StartCoroutine(FireSequence());
        }
    }


    // trigger off event
    protected override void TriggerOff()
    {
        if (itsFireFlag)
        {
            itsFireFlag = false;
            // Only clears the flag; the running coroutine notices on its next loop check, after
            // finishing its current 0.1 second wait.
            SendBusySignal(false);  // v11.4
        }
    }


    IEnumerator FireSequence()
    {
        // If TriggerOff and then TriggerOn arrive within one wait, the old loop is still running
        // and sees itsFireFlag true again. The new coroutine exits here, so only one loop fires.
        if (!itsBusyFlag)
        {
            itsBusyFlag = true;

            while (itsFireFlag)
            {
                itsAudio.Play();
                itsEmitterMotor[itsCurrentEmitter].ParticleFire(0f);
                // Wraps after 8. For example, emitter 8 is followed by emitter 0.
                itsCurrentEmitter = (itsCurrentEmitter < 8) ? itsCurrentEmitter + 1 : 0;
                // A 0.1 second interval gives about ten shots per second, and the sound restarts
                // with each shot.
                yield return new WaitForSeconds(0.1f);  // Wait a seconds
            }

            itsBusyFlag = false;
        }
    }


    // action status refer method
    public override bool GetStatus()
    {
        return itsFireFlag;
    }


    // static info refer methods ==========

    public override int GetArmamentId()
    {
        return 80;
    }

    public override string GetDisplayName()
    {
        return "Grainybeam";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(35f, 0f, 0f, 0f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 5, 15, 50, 150, 500 };
    }
}
