/*
 * Fires one timed heavy shot. TriggerOn fires four emitters, A through D, through their motors at
 * the same moment and plays an effect emitter. It then sets a 1.45 second lockout that FireOut
 * clears. StartArmament sets the collision layer on all four emitters and scales the burst counts
 * of A and C with itsRuntimeLevel. It sets power rates on A's HeatcannonDamage and on the
 * RadiusDamage of A's HitEmitter child; B, C and D get no power rate here.
 */
using UnityEngine;

// Armament Action (Heatcannon)

public class ArmHeatcannonAction : ArmamentAction
{
    private AudioSource itsAudio;
    private ParticleEmitterMotor itsEmitterMotorA;
    private ParticleEmitterMotor itsEmitterMotorB;
    private ParticleEmitterMotor itsEmitterMotorC;
    private ParticleEmitterMotor itsEmitterMotorD;
    private ParticleSystem itsEffectEmitter;
    private bool itsFireFlag;

    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }


    protected override void StartArmament()
    {
        // Emitters
        Transform tmpEmitterA = itsTransform.Find("FireEmitterA");
        Transform tmpEmitterB = itsTransform.Find("FireEmitterB");
        Transform tmpEmitterC = itsTransform.Find("FireEmitterC");
        Transform tmpEmitterD = itsTransform.Find("FireEmitterD");

        // Get ParticleSystem
        ParticleSystem tmpSystemA = tmpEmitterA.GetComponent<ParticleSystem>();
        ParticleSystem tmpSystemB = tmpEmitterB.GetComponent<ParticleSystem>();
        ParticleSystem tmpSystemC = tmpEmitterC.GetComponent<ParticleSystem>();
        ParticleSystem tmpSystemD = tmpEmitterD.GetComponent<ParticleSystem>();

        // Configure Damages
        ParticleSystemUtil.SetCollisionLayer(tmpSystemA, itsTargetLayer);
        ParticleSystemUtil.SetCollisionLayer(tmpSystemB, itsTargetLayer);
        ParticleSystemUtil.SetCollisionLayer(tmpSystemC, itsTargetLayer);
        ParticleSystemUtil.SetCollisionLayer(tmpSystemD, itsTargetLayer);

        // Burst sizes grow with level. For example, at level 1, A emits 3+4=7 and C emits 15; at
        // level 2, A emits 11 and C emits 30.
        ParticleSystemUtil.SetBurst(tmpSystemA, 3 + itsRuntimeLevel * 4);
        ParticleSystemUtil.SetBurst(tmpSystemC, itsRuntimeLevel * 15);

        tmpEmitterA.GetComponent<HeatcannonDamage>().SetPowerRate(itsRuntimeLevel);
        // The hit emitter's radius damage scales with the same level as the main heat damage.
        tmpEmitterA.transform.Find("HitEmitter").GetComponent<RadiusDamage>().SetPowerRate(itsRuntimeLevel);

        // Configure Motors
        itsEmitterMotorA = tmpEmitterA.GetComponent<ParticleEmitterMotor>();
        itsEmitterMotorB = tmpEmitterB.GetComponent<ParticleEmitterMotor>();
        itsEmitterMotorC = tmpEmitterC.GetComponent<ParticleEmitterMotor>();
        itsEmitterMotorD = tmpEmitterD.GetComponent<ParticleEmitterMotor>();

        // EffectEmitter
        itsEffectEmitter = itsTransform.Find("EffectEmitter").GetComponent<ParticleSystem>();
    }


    // trigger on event
    protected override void TriggerOn()
    {
        if (!itsFireFlag)
        {
            itsFireFlag = true;
            SendBusySignal(true);  // v11.4

            itsAudio.Play();
            // All four motors are fired with the same 0 argument in one frame.
            itsEmitterMotorA.ParticleFire(0f);
            itsEmitterMotorB.ParticleFire(0f);
            itsEmitterMotorC.ParticleFire(0f);
            itsEmitterMotorD.ParticleFire(0f);
            itsEffectEmitter.Play();

            // The 1.45 second lockout is the minimum gap between cannon shots; FireOut is called
            // by its string name.
            Invoke("FireOut", 1.45f);  // tweak emitter duration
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
        return 12;
    }

    public override string GetDisplayName()
    {
        return "Heatcannon";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(45f, 30f, 1f, 1.5f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 3, 10, 30, 9999, 9999 };
    }
}
