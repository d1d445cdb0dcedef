/*
 * Continuous beam armament that, while the trigger is held, sweeps a FireGuide child side to side
 * and sphere-casts along it each frame. It damages the DamageDetector on whatever it hits and
 * draws the beam with a LineRenderer that ends at the hit point or at full range. A small phase
 * machine (OFF, ON, HIT) records whether the beam is showing and whether the hit emitter is
 * playing. Because of it, audio, renderer and emitter are started or stopped only on transitions.
 * StartArmament moves the phase out of INIT, and SetPowerRate and SetLuckLevel set the damage.
 */
using UnityEngine;

public class ArmScatterbeamAction : ArmamentAction
{
    //---------------------------------------------------------------------------------------

    [SerializeField] private float itsBeamRange;            // ビーム射程距離
    [SerializeField] private float itsBeamPower;            // ビーム威力（相対値）
    [SerializeField] private float itsBeamAngle;            // ビーム偏向角度（最大値）

    /// <summary>
    /// Places the FireGuide half a unit below the armament along its local y axis; it is the point
    /// the beam is drawn and cast from.
    /// </summary>
    private readonly Vector3 itsLocalOrigin = new Vector3(0, -0.5f, 0);

    private float itsPowerRate = 1f;
    private float itsLuckShift = 1f;

    private Transform itsFireGuide;
    private LineRenderer itsLineRenderer;
    private LoopAudio itsLoopAudio;

    private Transform itsHitTransform;
    private ParticleSystem itsHitEmitter;

    /// <summary>
    /// The cast length is itsBeamRange plus 0.5, the same amount the FireGuide origin is moved
    /// down. The drawn beam on a miss uses plain itsBeamRange.
    /// </summary>
    private float itsActualBeamRange;
    private float itsActualPower;

    private float itsStartTime;

    /// <summary>
    /// INIT holds until StartArmament runs. The enum order matters because Update tests "&gt; OFF"
    /// to mean ON or HIT.
    /// </summary>
    private enum enumScatterbeamPhase { INIT, OFF, ON, HIT };
    private enumScatterbeamPhase itsFirePhase = enumScatterbeamPhase.INIT;

    private bool itsFireFlag = false;

    //---------------------------------------------------------------------------------------

    protected override void SetupArmament()
    {
        // StartArmament later replaces this with the FireGuide's own LineRenderer, which is the
        // one Update draws with.
        itsLineRenderer = GetComponent<LineRenderer>();
        itsLoopAudio = GetComponent<LoopAudio>();

        itsActualBeamRange = itsBeamRange + 0.5f;
        itsActualPower = itsBeamPower;
    }

    protected override void StartArmament()
    {
        itsFireGuide = itsTransform.Find("FireGuide");
        itsFireGuide.localPosition = itsLocalOrigin;

        itsLineRenderer = itsFireGuide.GetComponent<LineRenderer>();
        // The start point stays at the guide's origin; Update only ever moves point 1 along the
        // guide's up axis.
        itsLineRenderer.SetPosition(0, Vector3.zero);

        itsHitTransform = itsTransform.Find("HitEmitter");
        itsHitEmitter = itsHitTransform.GetComponent<ParticleSystem>();

        SetPowerRate(itsRuntimeLevel);
        // Adds a random offset of up to one second, so several instances sweep out of step with
        // each other.
        itsStartTime = Time.time + Random.value;
        itsFirePhase = enumScatterbeamPhase.OFF;
    }

    //---------------------------------------------------------------------------------------

    private void Update()
    {
        Vector3 theOrigin;
        RaycastHit theHitinfo;

        if (itsFireFlag)
        {
            // PingPong(t * 4, 2) climbs from 0 to 2 and back in one second; subtracting 1 gives
            // -1..1, scaled by itsBeamAngle in degrees about z. At t = 0.25 the angle is 0, and at
            // t = 0.5 it is +itsBeamAngle.
            itsFireGuide.localEulerAngles = new Vector3(
                        0, 0, (Mathf.PingPong((Time.time - itsStartTime) * 4, 2) - 1) * itsBeamAngle);

            if (itsFirePhase == enumScatterbeamPhase.OFF)
            {
                // OFF here means this is the first frame of firing, so the loop audio starts and
                // the renderer is enabled once.
                itsLoopAudio.PlayAudio(0.1f);

                theOrigin = itsFireGuide.position;

                if (Physics.SphereCast(theOrigin, 0.15f, itsFireGuide.up, out theHitinfo,
                                       itsActualBeamRange, itsTargetLayer))
                {
                    var theBody = theHitinfo.collider.GetComponent<DamageDetector>();
                    // The force points from the guide origin toward the hit point with length
                    // itsActualPower, and it is applied every frame the beam touches the body.
                    if (theBody) theBody.HitRadius(itsActualPower * (theHitinfo.point - theOrigin).normalized,
                                                                                         10, false);

                    // Shortens the drawn beam to the cast distance so it stops at the hit surface.
                    itsLineRenderer.SetPosition(1, Vector3.up * theHitinfo.distance);
                    itsLineRenderer.enabled = true;

                    itsHitTransform.position = theHitinfo.point;
                    itsHitEmitter.Play();
                    // Simulate fast-forwards the freshly started emitter by 0.1 seconds so
                    // particles are visible in the first frame.
                    itsHitEmitter.Simulate(0.1f);

                    itsFirePhase = enumScatterbeamPhase.HIT;
                }
                else
                {
                    // A miss draws the beam at the serialized range, not the 0.5-longer cast
                    // range.
                    itsLineRenderer.SetPosition(1, Vector3.up * itsBeamRange);
                    itsLineRenderer.enabled = true;

                    itsFirePhase = enumScatterbeamPhase.ON;
                }
            }
            else
            {
                // Later frames cast and damage again each frame; only the visual transitions
                // depend on the phase.
                theOrigin = itsFireGuide.position;

                if (Physics.SphereCast(theOrigin, 0.15f, itsFireGuide.up, out theHitinfo,
                                       itsActualBeamRange, itsTargetLayer))
                {
                    var theBody = theHitinfo.collider.GetComponent<DamageDetector>();
                    if (theBody) theBody.HitRadius(itsActualPower * (theHitinfo.point - theOrigin).normalized,
                                                                                         10, false);

                    itsLineRenderer.SetPosition(1, Vector3.up * theHitinfo.distance);

                    itsHitTransform.position = theHitinfo.point;
                    // The emitter restarts only on a miss-to-hit change. While the beam stays in
                    // HIT, only the emitter's position follows the hit point.
                    if (itsFirePhase == enumScatterbeamPhase.ON)
                    {
                        itsHitEmitter.Play();
                        itsHitEmitter.Simulate(0.1f);

                        itsFirePhase = enumScatterbeamPhase.HIT;
                    }
                }
                else
                {
                    // On a hit-to-miss change, the emitter stops and the beam goes back to full
                    // length. While it stays ON, the line end is already at full range and nothing
                    // changes.
                    if (itsFirePhase == enumScatterbeamPhase.HIT)
                    {
                        itsHitEmitter.Stop();

                        itsLineRenderer.SetPosition(1, Vector3.up * itsBeamRange);
                        itsFirePhase = enumScatterbeamPhase.ON;
                    }
                }
            }
        }
        else if (itsFirePhase > enumScatterbeamPhase.OFF)
        {
            // Runs once on release, since the phase drops to OFF; INIT is excluded by the
            // comparison.
            itsLoopAudio.StopAudio(0.1f);

            itsLineRenderer.enabled = false;

            itsHitEmitter.Stop();
            // Moves the emitter back to the armament's origin so it is not left at the last hit
            // point.
            itsHitTransform.localPosition = Vector3.zero;

            itsFirePhase = enumScatterbeamPhase.OFF;
        }
    }

    private void SetPowerRate(float theValue)
    {
        // Clamps the runtime level to 0.5..10 before scaling the serialized power; level 2 and
        // luck factor 1.1 give itsBeamPower * 2.2.
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10.0f);
        itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
    }

    private void SetLuckLevel(int theLevel)
    {
        // Each luck level adds 1 percent, so level 10 gives 1.1.
        itsLuckShift = 1f + theLevel * 0.01f;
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

    public override int GetArmamentId() => 32;

    public override string GetDisplayName() => "Scatterbeam";

    public override Vector4 GetActionRange()
    {
        // Reports the serialized range and the maximum sweep angle.
        return new Vector4(itsBeamRange, itsBeamAngle, 0, 0);
    }

    protected override int[] GetLevelTable() => new int[] { 0, 15, 50, 150, 500 };

    //=======================================================================================
}
