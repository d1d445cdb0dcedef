/*
 * Repeating particle weapon that, while the trigger is held, plays a sound and fires the
 * FireEmitter child's particle burst every 0.333 seconds. StartArmament scales the burst count and
 * the damage by the runtime level and limits particle collisions to the target layer. TriggerOn
 * starts the firing coroutine, and TriggerOff clears the flag so the loop ends the next time it
 * wakes.
 */
using System.Collections;
using UnityEngine;

public class ArmSilverpulseAction : ArmamentAction
{
    //---------------------------------------------------------------------------------------

    private AudioSource itsAudio;
    private ParticleEmitterMotor itsEmitterMotor;
    private bool itsFireFlag = false;
    /// <summary>
    /// Prevents a second loop. If the trigger is released and pressed again during a wait, the new
    /// coroutine sees this flag and exits at once, while the old loop carries on because
    /// itsFireFlag is true again.
    /// </summary>
    private bool itsBusyFlag = false;

    //---------------------------------------------------------------------------------------

    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    protected override void StartArmament()
    {
        var theEmitter = itsTransform.Find("FireEmitter").GetComponent<ParticleSystem>();

        if (itsRuntimeLevel > 1)
        {
            // Level 3 sets a burst of 150 particles; levels 1 and below keep the prefab's burst.
            ParticleSystemUtil.SetBurst(theEmitter, itsRuntimeLevel * 50);
        }
        ParticleSystemUtil.SetCollisionLayer(theEmitter, itsTargetLayer);
        theEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsRuntimeLevel);

        itsEmitterMotor = theEmitter.GetComponent<ParticleEmitterMotor>();
    }

    //---------------------------------------------------------------------------------------

    protected override void TriggerOn()
    {
        if (!itsFireFlag)
        {
            itsFireFlag = true;
            SendBusySignal(true);

            StartCoroutine(FireSequence());
        }
    }

    protected override void TriggerOff()
    {
        if (itsFireFlag)
        {
            itsFireFlag = false;
            SendBusySignal(false);
        }
    }

    private IEnumerator FireSequence()
    {
        if (!itsBusyFlag)
        {
            itsBusyFlag = true;
            // The flag is checked after each wait, so after a release no further shot fires,
            // though the coroutine can linger up to 0.333 seconds.
            while (itsFireFlag)
            {
                itsAudio.Play();
                itsEmitterMotor.ParticleFire();

                yield return new WaitForSeconds(0.333f);
            }
            itsBusyFlag = false;
        }
    }

    public override bool GetStatus() => itsFireFlag;

    //---------------------------------------------------------------------------------------

    public override int GetArmamentId() => 40;

    public override string GetDisplayName() => "Silverpulse";

    public override Vector4 GetActionRange()
    {
        return new Vector4(20f, 30f, 0.32f, 0f);
    }

    protected override int[] GetLevelTable() => new int[] { 5, 15, 50, 150, 500 };

    //=======================================================================================
}
