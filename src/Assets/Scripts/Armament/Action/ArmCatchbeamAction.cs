/*
 * Runs a tracking beam while the trigger is held, driven by a phase machine in Update. TriggerOn
 * and TriggerOff only set itsFireFlag. Update reads that flag each frame: OFF starts the audio and
 * a short stub beam. ON sphere-casts along a sweep toward the current up axis until a target is
 * found. HIT keeps re-aiming at that target, damaging and dragging it each frame. Releasing the
 * trigger hides everything and returns to OFF.
 */
using UnityEngine;

/// <summary>
/// Controller for the ARM38 "Catchbeam" armament.
/// </summary>
public class ArmCatchbeamAction : ArmamentAction
{
    [SerializeField]
    float itsBeamRange;
    [SerializeField]
    float itsBeamPower;
    [SerializeField]
    float itsBeamDrag;

    LineRenderer itsLineRenderer;
    LoopAudio itsLoopAudio;
    /// <summary>
    /// Start of the beam in local space, 0.5 below the pivot. StartArmament also sets it as point 0
    /// of the line renderer, so line ends are written as offsets from it.
    /// </summary>
    readonly Vector3 itsLocalOrigin = new Vector3(0, -0.5f, 0);

    Transform itsHitTransform;
    ParticleSystem itsHitEmitter;
    readonly Color itsOnColor = new Color(1, 0.8f, 0, 0.8f);
    readonly Color itsHitColor = new Color(1, 1, 0, 0.9f);

    /// <summary>
    /// Cast distance actually used, while itsBeamRange is the drawn length. itsActualPower is base
    /// power after the level and luck multipliers.
    /// </summary>
    float itsActualBeamRange;
    float itsActualPower;
    float itsPowerRate = 1.0f;
    float itsLuckShift = 1.0f;

    Transform itsTarget;
    DamageDetector itsTargetDamageDetector;
    /// <summary>
    /// itsSearchDirection is in world space and marks where the last sweep ended. itsBeamDirection
    /// is local to this transform and is turned into world space only in the HIT branch.
    /// </summary>
    Vector3 itsSearchDirection;
    Vector3 itsBeamDirection;

    enum enumCatchbeamPhase
    {
        INIT,               //0
        OFF, ON, HIT        //1, 2, 3
    }
    /// <summary>
    /// OFF is idle, ON is searching and HIT is locked on. INIT is only set briefly on the way back
    /// to OFF.
    /// </summary>
    enumCatchbeamPhase itsFirePhase;
    /// <summary>
    /// Written by TriggerOn and TriggerOff, read by Update each frame.
    /// </summary>
    bool itsFireFlag;

    //Awake時に一回だけ呼び出される。--------------------------------------------
    protected override void SetupArmament()
    {
        itsLineRenderer = GetComponent<LineRenderer>();
        itsLoopAudio = GetComponent<LoopAudio>();

        // Adds the 0.5 that itsLocalOrigin sits below the pivot, so a cast straight along up still
        // reaches itsBeamRange past the pivot.
        itsActualBeamRange = itsBeamRange + 0.5f;
        itsActualPower = itsBeamPower;
    }

    //Start時に一回だけ呼び出される。--------------------------------------------
    protected override void StartArmament()
    {
        itsLineRenderer.SetPosition(0, itsLocalOrigin);
        itsHitTransform = itsTransform.Find("HitEmitter");
        itsHitEmitter = itsHitTransform.GetComponent<ParticleSystem>();

        // itsRuntimeLevel becomes the power multiplier, clamped to 0.5–10 inside SetPowerRate.
        SetPowerRate(itsRuntimeLevel);
        itsFirePhase = enumCatchbeamPhase.OFF;
    }

    //-------------------------------------------------------------------
    void Update()
    {
        if (itsFireFlag == true)
        {
            RaycastHit theHitInfo;
            Vector3 theOrigin;
            Vector3 theTargetDirection;
            float theDirectionAngle;
            Vector3 theUp = itsTransform.up;
            Vector3 theDirection;

            switch (itsFirePhase)
            {
                case enumCatchbeamPhase.OFF:
                    // Runs for one frame only after the trigger is pressed. It resets both
                    // directions to straight up, clears any old target and moves to ON.
                    itsLoopAudio.PlayAudio(0.1f);

                    itsSearchDirection = theUp;
                    itsBeamDirection = Vector3.up;
                    itsLineRenderer.SetPosition(1, itsBeamDirection * 0.15f);
                    itsLineRenderer.startColor = itsOnColor;
                    itsLineRenderer.endColor = itsOnColor;
                    itsLineRenderer.enabled = true;

                    itsTarget = null;
                    itsFirePhase = enumCatchbeamPhase.ON;
                    break;

                case enumCatchbeamPhase.ON:
                    // Sweeps from where the last frame ended to the current up axis, so a unit
                    // that rotated between frames still scans the arc in between. theRate makes
                    // each step about 0.73 degrees. For example, a 7.3-degree gap gives a rate of
                    // 0.1 and about ten casts this frame. A gap of 0.73 degrees or less gives one
                    // cast straight along up.
                    float theSearchAngle = Vector3.Angle(itsSearchDirection, theUp);
                    float theRate = 0.73f < theSearchAngle ? 0.73f / theSearchAngle : 1;
                    float theStep = 0.0f;
                    bool theSearchFlag = true;

                    while (theSearchFlag == true)
                    {
                        theStep += theRate;

                        // Once the accumulated step reaches 1, the cast is exactly along up and
                        // the loop ends after it.
                        if (theStep < 1.0f)
                        {
                            theDirection = Vector3.Slerp(itsSearchDirection, theUp, theStep);
                        }
                        else
                        {
                            theDirection = theUp;
                            theSearchFlag = false;
                        }

                        theOrigin = itsTransform.TransformPoint(itsLocalOrigin);

                        if (Physics.SphereCast(theOrigin, 0.15f,
                            theDirection, out theHitInfo, itsActualBeamRange, itsTargetLayer) == true)
                        {
                            // The first hit in the sweep locks on. The DamageDetector is cached
                            // here and may be null.
                            itsTarget = theHitInfo.collider.transform;
                            itsTargetDamageDetector = itsTarget.GetComponent<DamageDetector>();

                            // itsBeamDirection is still local up here, so the line is drawn
                            // straight, 0.15 longer than the hit distance to reach the sphere's
                            // surface.
                            itsLineRenderer.SetPosition(1,
                                itsBeamDirection * (theHitInfo.distance + 0.15f) + itsLocalOrigin);
                            itsLineRenderer.startColor = itsHitColor;
                            itsLineRenderer.endColor = itsHitColor;

                            itsHitTransform.position = theHitInfo.point;
                            itsHitEmitter.Play();

                            itsFirePhase = enumCatchbeamPhase.HIT;
                            theSearchFlag = false;
                        }
                        else if (theSearchFlag == false)
                        {
                            // Reached only when the final cast along up also misses. The
                            // full-length beam is shown, and the sweep start moves to the current
                            // up for the next frame.
                            itsLineRenderer.SetPosition(1, itsBeamDirection * itsBeamRange);
                            itsLineRenderer.startColor = itsOnColor;
                            itsLineRenderer.endColor = itsOnColor;

                            itsSearchDirection = theUp;
                        }
                    }
                    break;

                case enumCatchbeamPhase.HIT:
                    // Re-aims each frame at the locked target's pivot, measured in this
                    // transform's local space.
                    if (itsTarget != null)
                    {
                        theOrigin = itsTransform.TransformPoint(itsLocalOrigin);

                        theTargetDirection = itsTransform.InverseTransformDirection(
                             itsTarget.position - theOrigin).normalized;
                        theDirectionAngle = Vector3.Angle(theTargetDirection, Vector3.up);

                        // Limits the beam to about 75 degrees from local up. Below 75 it aims
                        // straight at the target. Between 75 and 90 the slerp fraction 75/angle
                        // pulls it back; for example, 80 degrees gives 0.9375 of the way, about 75
                        // degrees. At 90 or more it fires straight up.
                        if (theDirectionAngle < 75)
                        {
                            itsBeamDirection = theTargetDirection;
                        }
                        else if (theDirectionAngle < 90)
                        {
                            itsBeamDirection = Vector3.Slerp(Vector3.up, theTargetDirection,
                                75 / theDirectionAngle);
                        }
                        else
                        {
                            //全天周方向を長時間捉えているとビームが横方向に来ることがありうる。
                            //角度が居ない時は、とにかく正面方向に撃っておく。
                            itsBeamDirection = Vector3.up;
                        }

                        theDirection = itsTransform.TransformDirection(itsBeamDirection);

                        // The cast must hit the same transform that was locked. Any other first
                        // hit, or no hit, drops the lock.
                        if (Physics.SphereCast(theOrigin, 0.15f,
                            theDirection, out theHitInfo, itsActualBeamRange, itsTargetLayer) == true)
                        {
                            if (theHitInfo.collider.transform == itsTarget)
                            {
                                if (itsTargetDamageDetector != null)
                                {
                                    // Damage pushes along the line from beam origin to hit point,
                                    // scaled by itsActualPower. Drag is added on every frame the
                                    // lock holds.
                                    itsTargetDamageDetector.HitRadius(itsActualPower *
                                        (theHitInfo.point - theOrigin).normalized, 2, false);
                                    itsTargetDamageDetector.AddDrag(itsBeamDrag, 0);
                                }

                                itsLineRenderer.SetPosition(1, itsBeamDirection *
                                    (theHitInfo.distance + 0.15f) + itsLocalOrigin);
                                itsHitTransform.position = theHitInfo.point;
                            }
                            else
                            {
                                itsTarget = null;
                            }
                        }
                        else
                        {
                            itsTarget = null;
                        }
                    }

                    // Losing the target resets to the stub beam and goes back to ON, so searching
                    // resumes next frame from the current up axis.
                    if (itsTarget == null)
                    {
                        itsSearchDirection = theUp;
                        itsBeamDirection = Vector3.up;
                        itsHitEmitter.Stop();
                        itsLineRenderer.SetPosition(1, itsBeamDirection * 0.15f);
                        itsLineRenderer.startColor = itsOnColor;
                        itsLineRenderer.endColor = itsOnColor;

                        itsFirePhase = enumCatchbeamPhase.ON;
                    }
                    break;

                default:
                    break;
            }
        }
        else
        {
            // Cleanup happens only once after release, because the phase is left at OFF.
            if (enumCatchbeamPhase.OFF < itsFirePhase)
            {
                itsLoopAudio.StopAudio(0.1f);
                itsLineRenderer.enabled = false;
                itsHitEmitter.Stop();
                itsHitTransform.localPosition = Vector3.zero;

                itsFirePhase = enumCatchbeamPhase.INIT;
                itsFirePhase = enumCatchbeamPhase.OFF;
            }
        }
    }

    //合成レートを設定する。
    void SetPowerRate(float theValue)
    {
        // Example: base power 10, level 2 and luck level 20 give 10 × 2 × 1.2 = 24. Levels below
        // 0.5 count as 0.5 and above 10 as 10.
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10f);
        itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
    }

    //Luck値を設定する。
    void SetLuckLevel(int theLevel)
    {
        // Each luck level adds 1% to power; level 20 gives a factor of 1.2. Power is recomputed
        // with the current rate.
        itsLuckShift = 1.0f + theLevel * 0.01f;
        itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
    }

    //攻撃ボットン TRIGGER ON の時の処理。
    protected override void TriggerOn()
    {
        itsFireFlag = true;
        SendBusySignal(true);
    }

    //攻撃ボットン TRIGGER OFF の時の処理。
    protected override void TriggerOff()
    {
        itsFireFlag = false;
        SendBusySignal(false);
    }

    //発射フラグを返す。
    public override bool GetStatus()
    {
        return itsFireFlag;
    }

    //-------------------------------------------------------------------
    //アビブリティー用。

    public override int GetArmamentId()
    {
        return 38;
    }

    public override string GetDisplayName()
    {
        return "Catchbeam";
    }

    public override Vector4 GetActionRange()
    {
        // The second component equals the 75-degree tracking limit used in Update.
        return new Vector4(itsBeamRange, 75, 0, 0);
    }

    protected override int[] GetLevelTable()
    {
        return new[] { 5, 15, 50, 9999, 9999 };
    }
}
