/*
 * Runs a continuous flame while the trigger is held. TriggerOn starts two looping audio sources
 * and three particle systems, and TriggerOff stops them. StartArmament finds the named child
 * objects and sets the fire emitter's power rate and collision layer. Both triggers are guarded by
 * itsActiveFlag, so repeated On or Off events do nothing. There is no SetupArmament override here.
 */
using UnityEngine;

// Armament Action (Firepellet)

public class ArmFirepelletAction : ArmamentAction
{
    private LoopAudio itsLoopAudio1;
    private LoopAudio itsLoopAudio2;
    private ParticleSystem itsFireEmitter;
    private ParticleSystem itsEffectEmitter;
    private ParticleSystem itsNozzleEmitter;
    private bool itsActiveFlag;


    protected override void StartArmament()
    {
        // Firepellet
        itsFireEmitter = itsTransform.Find("FireEmitter").GetComponent<ParticleSystem>();
        // Power rate comes from itsRuntimeLevel and is set once at start.
        itsFireEmitter.GetComponent<CompositeDamage>().SetPowerRate(itsRuntimeLevel);
        ParticleSystemUtil.SetCollisionLayer(itsFireEmitter, itsTargetLayer);

        // EffectEmitter
        itsEffectEmitter = itsTransform.Find("EffectEmitter").GetComponent<ParticleSystem>();

        // NozzleEmitter
        itsNozzleEmitter = itsTransform.Find("NozzleEmitter").GetComponent<ParticleSystem>();

        // LoopAudio
        itsLoopAudio1 = itsTransform.Find("FireAudio1").GetComponent<LoopAudio>();
        itsLoopAudio2 = itsTransform.Find("FireAudio2").GetComponent<LoopAudio>();
    }


    // trigger on event
    protected override void TriggerOn()
    {
        // The guard keeps a repeated TriggerOn from restarting audio and particles mid-stream.
        if (!itsActiveFlag)
        {
            itsActiveFlag = true;
            // Both loops receive the same 0.2 argument on start and on stop.
            itsLoopAudio1.PlayAudio(0.2f);
            itsLoopAudio2.PlayAudio(0.2f);
            itsFireEmitter.Play();
            itsEffectEmitter.Play();
            itsNozzleEmitter.Play();
            SendBusySignal(true);  // v11.4
        }
    }


    // trigger off event
    protected override void TriggerOff()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            itsLoopAudio1.StopAudio(0.2f);
            itsLoopAudio2.StopAudio(0.2f);
            // Stop() with defaults only stops emitting, so fire particles already alive keep
            // flying.
            itsFireEmitter.Stop();
            // The nozzle uses StopEmittingAndClear, so its particles vanish immediately instead of
            // dying out.
            itsNozzleEmitter.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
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
        return 30;
    }

    public override string GetDisplayName()
    {
        return "Firepellet";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(40f, 7.5f, 1f, 0f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 5, 15, 50, 150, 500 };
    }
}
