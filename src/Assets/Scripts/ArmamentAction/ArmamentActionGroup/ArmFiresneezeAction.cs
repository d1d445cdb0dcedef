using UnityEngine;

// Armament Action ï¿½iFiresneezeï?j

public class ArmFiresneezeAction : ArmamentAction
{
    private ThrustMotor itsThrustMotor;
    private AudioSource itsAudio;
    private ParticleEmitterMotor itsFireEmitterMotor;
    private ParticleEmitterMotor itsEffectEmitterMotor;
    private bool itsFireFlag;


    // î∫ëﬁÉZÉbÉgÉAÉbÉvèàóùÅiî∫ëﬁÇ…ë∂ç›Ç∑ÇÈÉRÉìÉ|å≥Ç©ÇÁç≈èâÇ…åƒÇŒÇÍÇÈÅj
    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    // î∫ëﬁä«ò_èâä˙âªèàóùÅiModel Changeå„Ç…åƒÇŒÇÍÇÈÅj
    protected override void StartArmament()
    {
        // Get Emitters
        Transform tmpFireEmitter = itsTransform.Find("FireEmitter");
        Transform tmpEffectEmitter = itsTransform.Find("EffectEmitter");

        ParticleSystemUtil.SetCollisionLayer(tmpFireEmitter.GetComponent<ParticleSystem>(), itsTargetLayer);
        tmpFireEmitter.GetComponent<CompositeDamage>().SetPowerRate(itsRuntimeLevel);
        itsFireEmitterMotor = tmpFireEmitter.GetComponent<ParticleEmitterMotor>();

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

            // v11.4 îΩìÆïââûÉpÉâÉÅÅ[É^ï èÚóv7.2
            itsThrustMotor?.AddExternalForce(-itsTransform.up * 1000f);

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
