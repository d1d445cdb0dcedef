/*
 * Fires a single long shot with recoil. TriggerOn fires a damage emitter and an effect emitter
 * through their motors and pushes the parent's ThrustMotor opposite to this transform's up
 * direction. FireOut runs 4.95 seconds later and ends the busy state. Triggers that arrive during
 * that window are ignored.
 */
using UnityEngine;

// Armament Action (Firesneeze)

public class ArmFiresneezeAction : ArmamentAction
{
    private ThrustMotor itsThrustMotor;
    private AudioSource itsAudio;
    private ParticleEmitterMotor itsFireEmitterMotor;
    private ParticleEmitterMotor itsEffectEmitterMotor;
    private bool itsFireFlag;


    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    protected override void StartArmament()
    {
        // Get Emitters
        Transform tmpFireEmitter = itsTransform.Find("FireEmitter");
        Transform tmpEffectEmitter = itsTransform.Find("EffectEmitter");

        ParticleSystemUtil.SetCollisionLayer(tmpFireEmitter.GetComponent<ParticleSystem>(), itsTargetLayer);
        tmpFireEmitter.GetComponent<CompositeDamage>().SetPowerRate(itsRuntimeLevel);
        itsFireEmitterMotor = tmpFireEmitter.GetComponent<ParticleEmitterMotor>();

        // The effect emitter also gets the target collision layer, but no power rate.
        ParticleSystemUtil.SetCollisionLayer(tmpEffectEmitter.GetComponent<ParticleSystem>(), itsTargetLayer);
        itsEffectEmitterMotor = tmpEffectEmitter.GetComponent<ParticleEmitterMotor>();

        // Get ThrustMotor
        itsThrustMotor = itsTransform.parent?.GetComponent<ThrustMotor>();
    }


    // trigger on event
    protected override void TriggerOn()
    {
        if (!itsFireFlag)
        {
            itsFireFlag = true;
            SendBusySignal(true);  // v11.4

            itsAudio.Play();
            itsFireEmitterMotor.ParticleFire(0f);
            itsEffectEmitterMotor.ParticleFire(0f);

            // A one-off recoil of magnitude 1000 against the firing direction; if up is (0,1,0),
            // the push is (0,-1000,0).
            itsThrustMotor?.AddExternalForce(-itsTransform.up * 1000f);

            // Busy for 4.95 seconds per shot, so at most one sneeze in that span.
            Invoke("FireOut", 4.95f);  // tweak emitter duration
        }
    }

    private void FireOut()
    {
        itsFireFlag = false;
        SendBusySignal(false);  // v11.4
    }


    // action status refer method
    public override bool GetStatus()
    {
        return itsFireFlag;
    }


    // static info refer methods ==========

    public override int GetArmamentId()
    {
        return 2;
    }

    public override string GetDisplayName()
    {
        return "Firesneeze";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(30f, 30f, 5f, 0.3f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 2, 5, 10, 9999, 9999 };
    }
}
