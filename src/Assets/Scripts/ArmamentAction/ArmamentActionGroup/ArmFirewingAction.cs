/*
 * Runs a continuous pair of flames from left and right emitters while the trigger is held.
 * TriggerOn starts both emitters and two looping audio sources, and TriggerOff stops them. Both
 * are guarded by itsActiveFlag, so duplicate events do nothing. StartArmament sets each emitter's
 * power rate and collision layer. For the player's own armament, it also makes both audio sources
 * non-spatial.
 */
using UnityEngine;

// Armament Action (Firewing)

public class ArmFirewingAction : ArmamentAction
{
    private LoopAudio itsLoopAudio1;
    private LoopAudio itsLoopAudio2;
    private ParticleSystem itsFireEmitterL;
    private ParticleSystem itsFireEmitterR;
    private bool itsActiveFlag;


    protected override void StartArmament()
    {
        // Firewings
        itsFireEmitterL = itsTransform.Find("FireEmitterL").GetComponent<ParticleSystem>();
        itsFireEmitterR = itsTransform.Find("FireEmitterR").GetComponent<ParticleSystem>();
        // Both sides get the same power rate from itsRuntimeLevel.
        itsFireEmitterL.GetComponent<CompositeDamage>().SetPowerRate(itsRuntimeLevel);
        itsFireEmitterR.GetComponent<CompositeDamage>().SetPowerRate(itsRuntimeLevel);
        ParticleSystemUtil.SetCollisionLayer(itsFireEmitterL, itsTargetLayer);
        ParticleSystemUtil.SetCollisionLayer(itsFireEmitterR, itsTargetLayer);

        // LoopAudio
        itsLoopAudio1 = itsTransform.Find("FireAudio1").GetComponent<LoopAudio>();
        itsLoopAudio2 = itsTransform.Find("FireAudio2").GetComponent<LoopAudio>();

        // A spatialBlend of 0 makes the source fully 2D, so the player hears it without distance
        // or panning changes.
        if (itsPlayerFlag)
        {
            itsLoopAudio1.GetComponent<AudioSource>().spatialBlend = 0;
            itsLoopAudio2.GetComponent<AudioSource>().spatialBlend = 0;
        }
    }


    // trigger on event
    protected override void TriggerOn()
    {
        if (!itsActiveFlag)
        {
            itsActiveFlag = true;
            // Audio starts with 0.1 but stops with 0.3, so starting and stopping use different
            // values.
            itsLoopAudio1.PlayAudio(0.1f);
            itsLoopAudio2.PlayAudio(0.1f);
            itsFireEmitterL.Play();
            itsFireEmitterR.Play();
            SendBusySignal(true);  // v11.4
        }
    }


    // trigger off event
    protected override void TriggerOff()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            itsLoopAudio1.StopAudio(0.3f);
            itsLoopAudio2.StopAudio(0.3f);
            // Default Stop() only halts emission; particles already alive finish their lifetime.
            itsFireEmitterL.Stop();
            itsFireEmitterR.Stop();
            SendBusySignal(false);  // v11.4
        }
    }


    // action status refer method
    public override bool GetStatus()
    {
        return itsActiveFlag;
    }


    // static info refer methods ==========

    public override int GetArmamentId()
    {
        return 81;
    }

    public override string GetDisplayName()
    {
        return "Firewing";
    }

    public override bool GetOffsetMode()
    {
        return false;
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(40f, 180f, 0.4f, 0f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 5, 15, 50, 9999, 9999 };
    }
}
