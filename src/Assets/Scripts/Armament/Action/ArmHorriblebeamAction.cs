/*
 * Fires a fan of beams whose count grows with the runtime level. Each beam is drawn by its own
 * LineRenderer cloned from the BeamRenderer child. StartArmament builds the per-beam arrays, and
 * Update then drives each beam through OFF, ON and HIT every frame: a sphere cast along the beam's
 * up axis applies damage through DamageDetector, sets the line length and moves a hit particle
 * emitter. The looping clip's playback position sets both the fade and the damage scale. The beam
 * only shuts off when that clip wraps around after TriggerOff has cleared the fire flag.
 */
using UnityEngine;

public class ArmHorriblebeamAction : ArmamentAction
{
    [SerializeField] private float itsBeamRange;
    [SerializeField] private float itsBeamPower;

    private Transform[]     itsRendererTransform;
    private LineRenderer[]  itsLineRenderer;
    private LoopAudio       itsLoopAudio;
    private AudioSource     itsAudioSource;
    private Transform[]     itsHitTransform;
    private ParticleSystem[] itsHitEmitter;

    /// <summary>
    /// Replaced in StartArmament by 1 + 2 × level; every per-beam array is sized from it.
    /// </summary>
    private int       itsBeamCount = 3;
    /// <summary>
    /// Sphere-cast length: the configured range plus 0.5, set in SetupArmament.
    /// </summary>
    private float     itsActualBeamRange;
    /// <summary>
    /// Damage scale before the per-frame fade; rebuilt whenever SetPowerRate or SetLuckLevel
    /// changes one of its factors.
    /// </summary>
    private float     itsActualPower;
    /// <summary>
    /// Local start point of every line and, through TransformPoint, of every sphere cast.
    /// </summary>
    readonly Vector3  itsLocalOrigin = new Vector3(0f, -0.5f, 0f);
    int       itsAudioSize;
    /// <summary>
    /// Clip sample position read on the previous frame; a smaller reading this frame means the
    /// looping clip has wrapped around.
    /// </summary>
    int       itsAudioCurrent;
    float     itsPowerRate = 1.0f;
    float     itsLuckShift = 1.0f;

    enum enumHorriblebeamPhase
    {
        OFF,
        ON,
        HIT
    }
    /// <summary>
    /// Per-beam state; HIT means that beam's hit emitter is playing, so the emitter is only started
    /// or stopped on a change of state.
    /// </summary>
    enumHorriblebeamPhase[] itsFirePhase;
    bool itsFireFlag;
    /// <summary>
    /// Whether the beams are actually drawn; unlike itsFireFlag, which follows the trigger, this
    /// can stay set after release until the clip wraps.
    /// </summary>
    bool itsBeamFlag;

    protected override void SetupArmament()
    {
        itsLoopAudio   = GetComponent<LoopAudio>();
        itsAudioSource = GetComponent<AudioSource>();
        // Total clip length in samples, used as the divisor of the fade.
        itsAudioSize   = itsAudioSource.clip.samples;
        itsActualBeamRange = itsBeamRange + 0.5f;
        itsActualPower     = itsBeamPower;
    }

    protected override void StartArmament()
    {
        var       theChildBase  = itsTransform.Find("BeamRenderer");
        var       theBeamObject = theChildBase.gameObject;
        GameObject[] theObjects;
        // Beam i takes rotation i about local z: 0, then -1/+1, -2/+2, -3/+3 degrees, so the beams
        // fan out evenly around the centre one.
        var theRotations = new Quaternion[7];
        theRotations[0]    = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        theRotations[1] = Quaternion.Euler(0.0f, 0.0f, -1f);
        theRotations[2] = Quaternion.Euler(0.0f, 0.0f, +1f);
        theRotations[3] = Quaternion.Euler(0.0f, 0.0f, -2f);
        theRotations[4] = Quaternion.Euler(0.0f, 0.0f, +2f);
        theRotations[5] = Quaternion.Euler(0.0f, 0.0f, -3f);
        theRotations[6] = Quaternion.Euler(0.0f, 0.0f, +3f);

        // Example: level 1 gives 3 beams at 0, -1 and +1 degrees; level 3 gives 7 and uses the
        // whole rotation table.
        itsBeamCount = 1 + (itsRuntimeLevel * 2);

        itsRendererTransform = new Transform[itsBeamCount];
        itsLineRenderer      = new LineRenderer[itsBeamCount];
        itsHitTransform      = new Transform[itsBeamCount];
        itsHitEmitter        = new ParticleSystem[itsBeamCount];
        itsFirePhase         = new enumHorriblebeamPhase[itsBeamCount];
        theObjects           = new GameObject[itsBeamCount];
        // The existing child is beam 0; the others are clones parented under this transform, each
        // with its own HitEmitter child that the next loop finds by name.
        theObjects[0] = theBeamObject;
        for (int i = 1; i < itsBeamCount; i++)
        {
            theObjects[i] = Instantiate(theBeamObject, itsTransform.position, itsTransform.rotation, itsTransform);
        }

        for (int i = 0; i < itsBeamCount; i++)
        {
            // Renames every beam, the original included, to BeamRenderer_0, BeamRenderer_1 and so
            // on.
            theObjects[i].name = "BeamRenderer_"+i.ToString("D1");
            itsRendererTransform[i] = theObjects[i].transform;
            itsRendererTransform[i].localRotation = theRotations[i];
            itsLineRenderer[i] = theObjects[i].GetComponent<LineRenderer>();
            itsLineRenderer[i].SetPosition(0, itsLocalOrigin);
            itsHitTransform[i] = itsRendererTransform[i].Find("HitEmitter");
            itsHitEmitter[i]   = itsHitTransform[i].GetComponent<ParticleSystem>();
            itsFirePhase[i]    = enumHorriblebeamPhase.OFF;
        }

        // default power
        SetPowerRate(itsRuntimeLevel * 1.5f - 0.5f);
    }
    void Update()
    {
        if (itsBeamFlag)
        {
            int theCurrentSample = itsAudioSource.timeSamples;
            // Stops only once the clip has wrapped and the trigger is released, so each burst runs
            // to the end of a clip cycle; lines are collapsed and hidden, and any playing hit
            // emitter is cleared.
            if ((theCurrentSample < itsAudioCurrent) && (itsFireFlag == false))
            {
                itsBeamFlag = false;
                itsLoopAudio.StopAudio(0.1f);
                for (int i = 0; i < itsBeamCount; i++)
                {
                    itsLineRenderer[i].SetPosition(1, Vector3.up * 0.1f);
                    itsLineRenderer[i].enabled = false;
                    if (itsFirePhase[i] == enumHorriblebeamPhase.HIT)
                    {
                        itsHitEmitter[i].Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                    }

                    itsFirePhase[i] = enumHorriblebeamPhase.OFF;
                }
            }

            itsAudioCurrent = theCurrentSample;
            // Checked again because the block above may have just switched the beam off.
            if (itsBeamFlag)
            {
                // Fades from 1 at the clip start to 0.2 at its end, and power follows it times
                // 1.67. Example: halfway through the clip alpha is 0.6, so damage is about 1.0 ×
                // itsActualPower; at the start it is 1.67 ×.
                float theAlpha   = 1.0f - (0.8f * itsAudioCurrent / itsAudioSize);
                var   theColor   = new Color(1.0f, 0.8f, 0.0f, theAlpha);
                float thePower   = itsActualPower * theAlpha * 1.67f;
                var   theOrigin = itsTransform.TransformPoint(itsLocalOrigin);
                for (int i = 0; i < itsBeamCount; i++)
                {
                    itsLineRenderer[i].startColor = theColor;
                    itsLineRenderer[i].endColor = theColor;
                    var theDirection = itsRendererTransform[i].up;
                    if (Physics.SphereCast(theOrigin, 0.15f,
                                           theDirection, out var theHitInfo,
                                           itsActualBeamRange, itsTargetLayer))
                    {
                        var theHitObject = theHitInfo.collider.GetComponent<DamageDetector>();
                        // The push runs along the unit vector from the origin to the hit point; a
                        // collider without a DamageDetector still stops the beam but takes no
                        // damage.
                        theHitObject?.HitRadius(thePower * (theHitInfo.point - theOrigin).normalized);
                        // The end point lies along the renderer's up axis, 0.15 past the hit
                        // distance to make up for the cast radius.
                        itsLineRenderer[i].SetPosition(1, Vector3.up * (theHitInfo.distance + 0.15f));
                        itsHitTransform[i].position = theHitInfo.point;
                        // From OFF or ON the emitter is started once; while already in HIT only
                        // its position is updated.
                        if (itsFirePhase[i] < enumHorriblebeamPhase.HIT)
                        {
                            itsHitEmitter[i].Play();
                            itsFirePhase[i] = enumHorriblebeamPhase.HIT;
                        }
                    }
                    else
                    {
                        // A miss stretches the line to the full cast length; in ON it is already
                        // there, so nothing changes.
                        switch (itsFirePhase[i])
                        {
                            case enumHorriblebeamPhase.OFF:
                                itsLineRenderer[i].SetPosition(1, Vector3.up * itsActualBeamRange);
                                itsFirePhase[i] = enumHorriblebeamPhase.ON;
                                break;
                            case enumHorriblebeamPhase.HIT:
                                itsHitEmitter[i].Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                                itsLineRenderer[i].SetPosition(1, Vector3.up * itsActualBeamRange);
                                itsFirePhase[i] = enumHorriblebeamPhase.ON;
                                break;
                        }
                    }
                }
            }

            return;
        }

        // Starting a burst resets the sample counter, and the lines begin short until the next
        // frame's cast sets their length.
        if (itsFireFlag)
        {
            itsBeamFlag = true;
            itsLoopAudio.PlayAudio(0.1f);
            itsAudioCurrent = 0;
            for (int i = 0; i < itsBeamCount; i++)
            {
                itsLineRenderer[i].SetPosition(1, Vector3.up * 0.1f);
                itsLineRenderer[i].enabled = true;
            }
        }
    }
    void SetPowerRate(float theValue)
    {
        // Clamped to 0.5–10. StartArmament passes level × 1.5 − 0.5, so level 0 gives −0.5,
        // clamped to 0.5; level 1 gives 1.0; level 3 gives 4.0.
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
        return 74;
    }
    public override string GetDisplayName()
    {
        return "Horriblebeam";
    }
    public override Vector4 GetActionRange()
    {
        // Reports the configured range, not the cast range that is 0.5 longer.
        return new Vector4(itsBeamRange, 1.0f, 0.0f, 0.0f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[]{5, 15, 50, 9999,9999};
    }
}
