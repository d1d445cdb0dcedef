/*
 * Fires a single timed shot. TriggerOn plays the sound, fires the damage emitter through its motor
 * and starts the visual effect emitter. It then schedules FireOut 0.95 seconds later to clear the
 * firing flag and the busy signal. Triggers that arrive while the flag is set are ignored, so
 * shots are at least 0.95 seconds apart. StartArmament wires the emitter's collision layer and
 * damage power rate from itsTargetLayer and itsRuntimeLevel.
 */
using UnityEngine;

// Armament Action (Firearch)

public class ArmFirearchAction : ArmamentAction
{
    private AudioSource itsAudio;
    private ParticleEmitterMotor itsEmitterMotor;
    private ParticleSystem itsEffectEmitter;
    private bool itsFireFlag;

    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    protected override void StartArmament()
    {
        // Emitter
        Transform tmpEmitter = itsTransform.Find("FireEmitter");
        ParticleSystemUtil.SetCollisionLayer(tmpEmitter.GetComponent<ParticleSystem>(), itsTargetLayer);
        // The damage strength follows the runtime level that was fixed when the armament started.
        tmpEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsRuntimeLevel);
        itsEmitterMotor = tmpEmitter.GetComponent<ParticleEmitterMotor>();

        // EffectEmitter
        itsEffectEmitter = itsTransform.Find("EffectEmitter").GetComponent<ParticleSystem>();
    }


    // trigger on event
    protected override void TriggerOn()
    {
        // This guard blocks re-firing until FireOut runs.
        if (!itsFireFlag)
        {
            itsFireFlag = true;
            SendBusySignal(true);  // v11.4

            itsAudio.Play();
            itsEmitterMotor.ParticleFire(0f);
            itsEffectEmitter.Play();
            // Invoke looks up FireOut by its string name, so renaming that method silently stops
            // the flag from ever clearing.
            Invoke("FireOut", 0.95f);  // tweak emitter duration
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
        return 52;
    }

    public override string GetDisplayName()
    {
        return "Firearch";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(30f, 60f, 1f, 0.7f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 5, 15, 50, 150, 500 };
    }
}
