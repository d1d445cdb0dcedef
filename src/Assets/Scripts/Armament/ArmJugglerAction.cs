/*
 * While toggled on, applies torque every frame to the main bodies of other objects near the
 * armament, with looping audio and an effect emitter running meanwhile. TriggerOn toggles the
 * state, TriggerOut forces it off, and Update does the work.
 */
using UnityEngine;

public class ArmJugglerAction : ArmamentAction
{
    [SerializeField] float       itsPower;
    LoopAudio       itsLoopAudio;
    ParticleSystem itsEffectEmitter;
    bool           itsActiveFlag;

    protected override void SetupArmament()
    {
        itsLoopAudio    = GetComponent<LoopAudio>();
    }

    protected override void StartArmament()
    {
        itsEffectEmitter = itsTransform.Find("EffectEmitter").GetComponent<ParticleSystem>();

        if (itsPlayerFlag)
        {
            GetComponent<AudioSource>().spatialBlend = 0.0f;
        }
    }

    void Update()
    {
        if (itsActiveFlag)
        {
            // No layer mask, so colliders on every layer within 25 units are checked; torque goes
            // only to those with a DamageDetector that passes RefMainBody and belongs to another
            // main object.
            var theColliders = Physics.OverlapSphere(itsTransform.position, 25f);
            if (theColliders != null)
            {
                foreach (var theCollider in theColliders)
                {
                    var theObject = theCollider.GetComponent<DamageDetector>();
                    if ((theObject) && (theObject.RefMainBody()) && (theObject.RefMainObjectId() != itsMainObjectId))
                    {
                        // Distance is taken between transform positions: full power of 1 up to 24
                        // units, falling to 0 at 25; at 24.5 it is 0.5. A collider whose transform
                        // lies beyond 25 gets a negative value and is skipped.
                        var thePower = Mathf.Min(25f - (theCollider.transform.position - itsTransform.position).magnitude, 1f);
                        if (0f < thePower)
                        {
                            theObject.HitTorque(thePower * itsPower);
                        }
                    }
                }
            }
        }
    }

    protected override void TriggerOn()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            itsLoopAudio.StopAudio(0.1f);
            // Stopping with clear removes live particles at once.
            itsEffectEmitter.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            SendBusySignal(false);
            return;
        }

        itsActiveFlag = true;
        itsLoopAudio.PlayAudio(0.1f);
        itsEffectEmitter.Play();
        SendBusySignal(true);
    }

    protected override void TriggerOut()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            itsLoopAudio.StopAudio(0.1f);
            itsEffectEmitter.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            SendBusySignal(false);
        }
    }

    public override bool GetStatus()
    {
        return itsActiveFlag;
    }
    public override int GetArmamentId()
    {
        return 41;
    }
    public override string GetDisplayName()
    {
        return "Juggler";
    }
    public override bool GetOffsetMode()
    {
        return false;
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(25f, 180f, 0.0f, -1.0f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[]{5, 9999, 9999, 9999,9999};
    }
}
