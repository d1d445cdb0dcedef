/*
 * Fires a single continuous beam while the trigger is held, drawn twice: by this object's
 * LineRenderer and by a BlipLine child. Each frame Update sphere-casts along the armament's up
 * axis and applies damage through DamageDetector. It also sets both line ends and moves a hit
 * particle emitter, switching between OFF, ON (no hit) and HIT. After the trigger is released, the
 * next frame hides both lines, stops the audio and clears the emitter.
 */
using UnityEngine;

public class ArmLongbeamAction : ArmamentAction
{
    [SerializeField] private float itsBeamRange;
    [SerializeField] private float itsBeamPower;

    LineRenderer    itsLineRenderer;
    LineRenderer    itsBlipRenderer;
    LoopAudio       itsLoopAudio;
    Transform       itsHitTransform;
    ParticleSystem  itsHitEmitter;

    /// <summary>
    /// Local start point of both lines; TransformPoint of it gives the cast origin.
    /// </summary>
    Vector3  itsLocalOrigin = new Vector3(0f, -0.5f, 0f);
    /// <summary>
    /// Cast length, 0.5 longer than the configured range.
    /// </summary>
    float    itsActualBeamRange;
    float    itsActualPower;
    float    itsPowerRate = 1.0f;
    float    itsLuckShift = 1.0f;

    /// <summary>
    /// INIT is only the field's default before StartArmament sets OFF; it ranks below ON, so the
    /// off branch of Update ignores it.
    /// </summary>
    enum enumLongbeamPhase
    {
        INIT,
        OFF,
        ON,
        HIT
    }
    enumLongbeamPhase itsFirePhase;
    bool itsFireFlag;

    protected override void SetupArmament()
    {
        itsLoopAudio       = GetComponent<LoopAudio>();
        itsActualPower     = itsBeamPower;
    }

    protected override void StartArmament()
    {
        itsLineRenderer = GetComponent<LineRenderer>();
        itsLineRenderer.SetPosition(0, itsLocalOrigin);
        itsBlipRenderer = itsTransform.Find("BlipLine").GetComponent<LineRenderer>();
        itsBlipRenderer.SetPosition(0, itsLocalOrigin);
        itsHitTransform = itsTransform.Find("HitEmitter");
        itsHitEmitter   = itsHitTransform.GetComponent<ParticleSystem>();

        itsActualBeamRange = itsBeamRange + 0.5f;
        // Clamped to 0.5–10, so level 0 gives 0.5 and level 2 gives 2.
        SetPowerRate(itsRuntimeLevel);
        itsFirePhase       = enumLongbeamPhase.OFF;
    }
    void Update()
    {
        if (itsFireFlag)
        {
            // First frame of a firing: starts the audio, shows both lines, picks HIT or ON from a
            // single cast and returns before the per-frame branch runs.
            if (itsFirePhase == enumLongbeamPhase.OFF)
            {
                itsLoopAudio.PlayAudio(0.1f);
                var theOrigin = itsTransform.TransformPoint(itsLocalOrigin);
                if (Physics.SphereCast(theOrigin, 0.2f,
                                       itsTransform.up, out var theHitInfo,
                                       itsActualBeamRange, itsTargetLayer))
                {
                    var theHitObject = theHitInfo.collider.GetComponent<DamageDetector>();
                    // Damage is applied on every frame the cast hits, pushed along the unit vector
                    // from the origin to the hit point.
                    theHitObject?.HitRadius(itsActualPower * (theHitInfo.point - theOrigin).normalized, 2);
                    var thePosition = Vector3.up * (theHitInfo.distance + 0.15f);
                    itsLineRenderer.SetPosition(1, thePosition);
                    itsLineRenderer.enabled = true;
                    itsBlipRenderer.SetPosition(1, thePosition);
                    itsBlipRenderer.enabled = true;
                    itsHitTransform.position = theHitInfo.point;
                    itsHitEmitter.Play();
                    // Advances the newly started emitter by 0.1 s of simulation.
                    itsHitEmitter.Simulate(0.1f);
                    itsFirePhase = enumLongbeamPhase.HIT;
                }
                else
                {
                    // A miss draws the lines to the configured range, not to the longer cast
                    // range.
                    var thePosition = Vector3.up * itsBeamRange;
                    itsLineRenderer.SetPosition(1, thePosition);
                    itsLineRenderer.enabled = true;
                    itsBlipRenderer.SetPosition(1, thePosition);
                    itsBlipRenderer.enabled = true;
                    itsFirePhase = enumLongbeamPhase.ON;
                }

                return;
            }

            var theOrigin2 = itsTransform.TransformPoint(itsLocalOrigin);
            if (Physics.SphereCast(theOrigin2, 0.2f, 
                                   itsTransform.up, out var theHitInfo2,
                                   itsActualBeamRange, itsTargetLayer))
            {
                var theHitObject = theHitInfo2.collider.GetComponent<DamageDetector>();
                theHitObject?.HitRadius(itsActualPower * (theHitInfo2.point - theOrigin2).normalized, 2);
                var thePosition = Vector3.up * (theHitInfo2.distance + 0.15f);
                itsLineRenderer.SetPosition(1, thePosition);
                itsBlipRenderer.SetPosition(1, thePosition);
                itsHitTransform.position = theHitInfo2.point;
                // ON → HIT starts the emitter; while already in HIT the emitter is only moved to
                // the new hit point.
                if (itsFirePhase == enumLongbeamPhase.ON)
                {
                    itsHitEmitter.Play();
                    itsHitEmitter.Simulate(0.1f);
                    itsFirePhase = enumLongbeamPhase.HIT;
                }
            }
            else
            {
                // HIT → miss clears the emitter and restores full length; a miss while already in
                // ON changes nothing.
                if (itsFirePhase == enumLongbeamPhase.HIT)
                {
                    ParticleSystemUtil.StopAndClear(itsHitEmitter);
                    var thePosition = Vector3.up * itsBeamRange;
                    itsLineRenderer.SetPosition(1, thePosition);
                    itsBlipRenderer.SetPosition(1, thePosition);
                    itsFirePhase = enumLongbeamPhase.ON;
                }
            }
            return;
        }

        // Runs only from ON or HIT, so the shutdown happens once, on the first frame after
        // release; OFF and INIT skip it.
        if (itsFirePhase >= enumLongbeamPhase.ON)
        {
            itsLoopAudio.StopAudio(0.1f);
            itsLineRenderer.enabled = false;
            itsBlipRenderer.enabled = false;
            ParticleSystemUtil.StopAndClear(itsHitEmitter);
            // Puts the hit emitter back at the armament's origin.
            itsHitTransform.localPosition = Vector3.zero;
            itsFirePhase = enumLongbeamPhase.OFF;
        }
    }
    void SetPowerRate(float theValue)
    {
        // Example: level 0 is clamped up to 0.5, so the beam deals half its base power.
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10f);
        itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
    }
    void SetLuckLevel(int theLevel)
    {
        // Each luck level adds 1 percent, so level 20 gives 1.2; the power product is rebuilt here
        // in the same way as in SetPowerRate.
        itsLuckShift = 1.0f + theLevel * 0.01f;
        itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
    }
    protected override void TriggerOn()
    {
        itsFireFlag = true;
        SendBusySignal(true);
    }
    protected override void TriggerOff()
    {
        itsFireFlag = false;
        SendBusySignal(false);
    }
    public override bool GetStatus()
    {
        return itsFireFlag;
    }
    public override int GetArmamentId()
    {
        return 66;
    }
    public override string GetDisplayName()
    {
        return "Longbeam";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(itsBeamRange, 0.0f, 0.0f, 0.0f);
    }
    protected override int[] GetLevelTable()
    {
        return new int[]{2, 5, 10, 9999,9999};
    }
}
