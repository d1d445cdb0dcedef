/*
 * Toggles a fire emitter and looping audio that run only while the carrier, the parent's
 * Rigidbody, moves roughly along this armament's up direction. TriggerOn flips the active state
 * and TriggerOut forces it off. Update starts or stops the emitter whenever the wanted state
 * changes.
 */
using UnityEngine;

public class ArmItchycomaAction : ArmamentAction
{
    Rigidbody       itsRigidbody;
    LoopAudio       itsLoopAudio;
    ParticleSystem itsFireEmitter;
    bool           itsActiveFlag;
    bool           itsEmitterFlag;

    protected override void SetupArmament()
    {
        itsLoopAudio    = GetComponent<LoopAudio>();
    }

    protected override void StartArmament()
    {
        // Null when the parent has no Rigidbody; Update then treats the armament as always
        // emitting while it is active.
        itsRigidbody  = itsTransform.parent.GetComponent<Rigidbody>();
        itsFireEmitter = itsTransform.Find("FireEmitter").GetComponent<ParticleSystem>();
        
        var thePosition = itsTransform.localPosition;
        // The emitter sits at −1.5 times the armament's local height and keeps its x and z.
        thePosition.y   *= -1.5f;
        itsFireEmitter.transform.localPosition = thePosition;
        itsFireEmitter.GetComponent<RadiusDamage>().SetPowerRate(itsRuntimeLevel);
        ParticleSystemUtil.SetCollisionLayer(itsFireEmitter, itsTargetLayer);

        if (itsPlayerFlag)
        {
            // Player audio is made fully 2D.
            GetComponent<AudioSource>().spatialBlend = 0.0f;
        }
    }

    void Update()
    {
        bool theNewFlag = false;
        if (itsActiveFlag)
        {
            if (itsRigidbody != null)
            {
                Vector3 theVelocity = itsRigidbody.linearVelocity;
                // Emits when speed is over 1 and the velocity lies within 105 degrees of the up
                // axis, so sideways motion still counts but mostly backward motion does not.
                theNewFlag = (1.0f < theVelocity.magnitude) && (Vector3.Angle(theVelocity, itsTransform.up) < 105f);
            }
            else
            {
                theNewFlag = true;
            }
        }

        // Play and Stop run only when the state changes, not every frame.
        if (theNewFlag != itsEmitterFlag)
        {
            if (theNewFlag)
            {
                itsEmitterFlag = true;
                itsFireEmitter.Play();
                itsLoopAudio.PlayAudio(0.2f);
            }
            else
            {
                itsEmitterFlag = false;
                itsFireEmitter.Stop();
                itsLoopAudio.StopAudio(0.2f);
            }
        }
    }

    protected override void TriggerOn()
    {
        itsActiveFlag = !itsActiveFlag;
        SendBusySignal(itsActiveFlag);
    }

    protected override void TriggerOut()
    {
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            // itsEmitterFlag stays set here, so the next Update sees the mismatch, stops emitter
            // and audio again and resets the flag to false.
            itsFireEmitter.Stop();
            itsLoopAudio.StopAudio(0.2f);
            SendBusySignal(false);
        }
    }

    public override bool GetStatus()
    {
        return itsActiveFlag;
    }
    public override int GetArmamentId()
    {
        return 29;
    }
    public override string GetDisplayName()
    {
        return "Itchycoma";
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(30f, 180f, 1.0f, -1.0f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[] { 5, 15, 50, 150, 500 };
    }
}
