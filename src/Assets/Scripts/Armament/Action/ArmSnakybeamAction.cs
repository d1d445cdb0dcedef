/*
 * Continuous beam made of itsBeamStepCount straight segments of itsBeamStepLength each. The bend
 * angles of the segments swing over time, so the beam wriggles. Each frame it raycasts segment by
 * segment in the armament's local space, stops at the first hit, moves the remaining line points
 * onto the hit point, and damages the DamageDetector there. An OFF, ON, HIT phase machine gates
 * starting and stopping the audio, renderer and hit emitter. StartArmament must run first to size
 * the line and leave INIT.
 */
using UnityEngine;

public class ArmSnakybeamAction : ArmamentAction
{
    //---------------------------------------------------------------------------------------

    [SerializeField] private float itsBeamStepLength;		// ビーム分割長
    [SerializeField] private int itsBeamStepCount;			// ビーム分割数
    [SerializeField] private float itsBeamPower;			// ビーム威力（相対値）

    private readonly Vector3 itsLocalOrigin = new Vector3(0, -0.5f, 0);

    private float itsPowerRate = 1f;
    private float itsLuckShift = 1f;

    private LineRenderer itsLineRenderer;
    private LoopAudio itsLoopAudio;

    private Transform itsHitTransform;
    private ParticleSystem itsHitEmitter;

    private float itsActualPower;

    private enum enumSnakybeamPhase { INIT, OFF, ON, HIT };
    private enumSnakybeamPhase itsFirePhase = enumSnakybeamPhase.INIT;

    private float itsBeamStartTime;

    private bool itsFireFlag = false;

    //---------------------------------------------------------------------------------------

    protected override void SetupArmament()
    {
        itsLineRenderer = GetComponent<LineRenderer>();
        itsLoopAudio = GetComponent<LoopAudio>();

        itsActualPower = itsBeamPower;
    }

    protected override void StartArmament()
    {
        // One point more than segments: the start point plus the end of each segment.
        itsLineRenderer.positionCount = itsBeamStepCount + 1;

        itsHitTransform = itsTransform.Find("HitEmitter");
        itsHitEmitter = itsHitTransform.GetComponent<ParticleSystem>();

        SetPowerRate(itsRuntimeLevel);
        itsFirePhase = enumSnakybeamPhase.OFF;
    }

    //---------------------------------------------------------------------------------------

    private void Update()
    {
        int i;
        float theRotate, theOffset;
        Vector3 theOrigin, theDirection;
        bool theHitFlag;
        RaycastHit theHitinfo = new RaycastHit();

        if (itsFireFlag)
        {
            if (itsFirePhase == enumSnakybeamPhase.OFF)
            {
                // Anchors the wave timing to the moment of firing, so each shot starts out
                // straight.
                itsBeamStartTime = Time.time;
                itsLoopAudio.PlayAudio(0.1f);
                itsLineRenderer.enabled = true;

                itsFirePhase = enumSnakybeamPhase.ON;
            }

            // The angle in radians builds up along the beam, so each segment bends relative to the
            // one before it.
            theRotate = 0;

            theOrigin = itsLocalOrigin;
            itsLineRenderer.SetPosition(0, theOrigin);

            theHitFlag = false;

            for (i = 0; i < itsBeamStepCount; i++)
            {
                if (i > 0)
                {
                    // Segment i starts swinging after a delay of (count - i) * 0.035 seconds, so
                    // segments nearer the tip start first. With 10 segments, segment 9 waits 0.035
                    // s and segment 1 waits 0.315 s. The factor 3.3 is the sine's speed in radians
                    // per second.
                    theOffset = (Time.time - itsBeamStartTime - (itsBeamStepCount - i) * 0.035f) * 3.3f;
                    if (theOffset > 0)
                    {
                        // The bend amplitude 2.5 * i / count is capped at 0.12 radians. With 40
                        // segments, segment 1 gets 0.0625 and segment 2 is already capped; with 10
                        // segments, every segment is capped.
                        theRotate += Mathf.Min(2.5f * i / itsBeamStepCount, 0.12f) * Mathf.Sin(theOffset);
                    }
                }

                // A zero angle points along local up, matching the other beams' firing axis.
                theDirection = new Vector3(Mathf.Sin(theRotate), Mathf.Cos(theRotate), 0);

                // The ray is cast in world space, and a hit point is converted back, so every line
                // point stays in the armament's local space.
                if (Physics.Raycast(itsTransform.TransformPoint(theOrigin), itsTransform.TransformDirection(theDirection),
                                    out theHitinfo, itsBeamStepLength, itsTargetLayer))
                {
                    theOrigin = itsTransform.InverseTransformPoint(theHitinfo.point);
                    theHitFlag = true;
                }
                else
                {
                    theOrigin += theDirection * itsBeamStepLength;
                }

                itsLineRenderer.SetPosition(i + 1, theOrigin);

                if (theHitFlag) break;
            }

            if (theHitFlag)
            {
                // After the break, i is the index of the segment that hit, so the following points
                // collapse onto the hit point and the drawn beam ends there.
                for (i = i + 1; i < itsBeamStepCount; i++)
                {
                    itsLineRenderer.SetPosition(i + 1, theOrigin);
                }

                var theBody = theHitinfo.collider.GetComponent<DamageDetector>();
                // The force points from the armament's position toward the hit point and is
                // applied every frame while hitting.
                if (theBody) theBody.HitRadius(itsActualPower * (theHitinfo.point - itsTransform.position).normalized,
                                                                 10, false);

                itsHitTransform.position = theHitinfo.point;
                // The emitter starts only when the phase enters HIT, not on every hitting frame.
                if (itsFirePhase < enumSnakybeamPhase.HIT)
                {
                    itsHitEmitter.Play();

                    itsFirePhase = enumSnakybeamPhase.HIT;
                }
            }
            else if (itsFirePhase == enumSnakybeamPhase.HIT)
            {
                itsHitEmitter.Stop();

                itsFirePhase = enumSnakybeamPhase.ON;
            }
        }
        else if (itsFirePhase > enumSnakybeamPhase.OFF)
        {
            // Runs once on release, since the phase drops to OFF.
            itsLoopAudio.StopAudio(0.1f);

            itsLineRenderer.enabled = false;

            itsHitTransform.localPosition = Vector3.zero;
            // The emitter is stopped only if it was started, which is only in the HIT phase.
            if (itsFirePhase == enumSnakybeamPhase.HIT) itsHitEmitter.Stop();

            itsFirePhase = enumSnakybeamPhase.OFF;
        }
    }

    private void SetPowerRate(float theValue)
    {
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10.0f);
        itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
    }

    private void SetLuckLevel(int theLevel)
    {
        itsLuckShift = 1.0f + theLevel * 0.01f;
        itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
    }

    //---------------------------------------------------------------------------------------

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

    public override bool GetStatus() => itsFireFlag;

    //---------------------------------------------------------------------------------------

    public override int GetArmamentId() => 72;

    public override string GetDisplayName() => "Snakybeam";

    public override Vector4 GetActionRange()
    {
        // Reports the total length of a straight beam as its range.
        return new Vector4(itsBeamStepLength * itsBeamStepCount, 60, 0, 0);
    }

    protected override int[] GetLevelTable() => new int[] { 0, 15, 50, 150, 500 };

    //=======================================================================================
}
