/*
 * Fires a charged beam. The time the trigger is held sets damage, capped at one second, and the
 * time the weapon stays busy afterwards. TriggerOn starts charging and records the time.
 * TriggerOff turns the hold time into itsChargeLevel and starts FireSequence. FireSequence raises
 * itsBeamFlag for 0.1 seconds, then runs a cooldown before clearing the busy state. While
 * itsBeamFlag is set, Update sphere-casts along the local up axis on every frame. It applies
 * damage each frame the cast hits, tracking the ON and HIT phases for visuals.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Controller for the ARM01 "Chargedbeam" armament.
/// </summary>
public class ArmChargedbeamAction : ArmamentAction
{
    [SerializeField]
    float itsBeamRange;
    [SerializeField]
    float itsBeamPower;

    LineRenderer itsLineRenderer;
    AudioSource itsAudio;
    readonly Vector3 itsLocalOrigin = new Vector3(0, -0.5f, 0);

    Transform itsHitTransform;
    ParticleSystem itsHitEmitter;
    ParticleSystem itsChargeEmitter;

    /// <summary>
    /// Cast length, 0.5 beyond the drawn itsBeamRange, set in StartArmament.
    /// </summary>
    float itsActualBeamRange;
    float itsActualPower;
    float itsPowerRate = 1.0f;
    float itsLuckShift = 1.0f;

    enum enumChargedbeamPhase
    {
        INIT,               //0
        OFF, ON, HIT        //1 ,2 ,3
    }
    /// <summary>
    /// OFF means no beam is drawn. ON means the beam is drawn without a hit, and HIT means it is
    /// drawn with a hit effect.
    /// </summary>
    enumChargedbeamPhase itsFirePhase;

    /// <summary>
    /// Time.time when charging began, read by TriggerOff.
    /// </summary>
    float itsStartTime;
    float itsChargeLevel;
    /// <summary>
    /// itsFireFlag covers the whole charge-fire-cooldown cycle. itsChargeFlag covers only the hold.
    /// itsBeamFlag is the 0.1-second live window, and itsCooldownFlag marks the wait after it.
    /// </summary>
    bool itsFireFlag;
    bool itsChargeFlag;
    bool itsBeamFlag;
    bool itsCooldownFlag;

    //Awake時に一回だけ呼び出される。--------------------------------------------
    protected override void SetupArmament()
    {
        itsAudio = GetComponent<AudioSource>();
        itsLineRenderer = GetComponent<LineRenderer>();
    }

    //Start時に一回だけ呼び出される。--------------------------------------------
    protected override void StartArmament()
    {
        itsHitTransform = itsTransform.Find("HitEmitter");
        itsHitEmitter = itsHitTransform.GetComponent<ParticleSystem>();
        itsChargeEmitter = itsTransform.Find("ChargeEmitter").GetComponent<ParticleSystem>();

        itsLineRenderer.SetPosition(0, itsLocalOrigin);
        SetPowerRate(itsRuntimeLevel);
        itsActualBeamRange = itsBeamRange + 0.5f;
        itsFirePhase = enumChargedbeamPhase.OFF;
    }

    //-------------------------------------------------------------------
    void Update()
    {
        if (itsBeamFlag == true)
        {
            RaycastHit theHitInfo;
            Vector3 theOrigin;

            // First frame of a shot: the beam is shown, and the phase becomes HIT or ON depending
            // on the cast.
            if (itsFirePhase == enumChargedbeamPhase.OFF)
            {
                theOrigin = itsTransform.TransformPoint(itsLocalOrigin);

                if (Physics.SphereCast(theOrigin, 0.15f,
                    itsTransform.up, out theHitInfo, itsActualBeamRange, itsTargetLayer) == true)
                {
                    DamageDetector theTarget = theHitInfo.collider.GetComponent<DamageDetector>();

                    if (theTarget != null)
                    {
                        // Damage is power times charge level, directed from beam origin to hit
                        // point. It is applied again on every frame of the 0.1-second window while
                        // the cast keeps hitting.
                        theTarget.HitRadius(itsActualPower * itsChargeLevel *
                                (theHitInfo.point - theOrigin).normalized, 50, false);
                    }

                    itsLineRenderer.SetPosition(1, Vector3.up * theHitInfo.distance);
                    itsLineRenderer.enabled = true;
                    itsHitTransform.position = theHitInfo.point;
                    itsHitEmitter.Play();

                    itsFirePhase = enumChargedbeamPhase.HIT;
                }
                else
                {
                    itsLineRenderer.SetPosition(1, Vector3.up * itsBeamRange);
                    itsLineRenderer.enabled = true;

                    itsFirePhase = enumChargedbeamPhase.ON;
                }
            }
            else
            {
                theOrigin = itsTransform.TransformPoint(itsLocalOrigin);

                if (Physics.SphereCast(theOrigin, 0.15f,
                    itsTransform.up, out theHitInfo, itsActualBeamRange, itsTargetLayer) == true)
                {
                    DamageDetector theTarget = theHitInfo.collider.GetComponent<DamageDetector>();

                    if (theTarget != null)
                    {
                        theTarget.HitRadius(itsActualPower * itsChargeLevel *
                            (theHitInfo.point - theOrigin).normalized, 50, false);
                    }

                    itsLineRenderer.SetPosition(1, Vector3.up * theHitInfo.distance);
                    itsHitTransform.position = theHitInfo.point;

                    // The hit effect is restarted only on the change into HIT, not on every frame.
                    if (itsFirePhase < enumChargedbeamPhase.HIT)
                    {
                        itsHitEmitter.Play();
                        itsFirePhase = enumChargedbeamPhase.HIT;
                    }
                }
                else if (itsFirePhase == enumChargedbeamPhase.HIT)
                {
                    itsHitEmitter.Stop();
                    itsHitEmitter.Clear();
                    itsLineRenderer.SetPosition(1, Vector3.up * itsBeamRange);

                    itsFirePhase = enumChargedbeamPhase.ON;
                }
            }
        }
        else
        {
            // After the window closes the beam is hidden once and the phase returns to OFF.
            if (enumChargedbeamPhase.OFF < itsFirePhase)
            {
                itsLineRenderer.enabled = false;
                itsHitEmitter.Stop();
                itsHitEmitter.Clear();
                itsHitTransform.localPosition = Vector3.zero;
                itsFirePhase = enumChargedbeamPhase.OFF;
            }
        }
    }

    //攻撃ボットン TRIGGER ON の時の処理。
    protected override void TriggerOn()
    {
        // Ignored while a cycle is running, so a new charge can't start during the beam or
        // cooldown.
        if (itsFireFlag == false)
        {
            itsFireFlag = true;
            SendBusySignal(true);

            itsChargeFlag = true;
            itsStartTime = Time.time;
            itsChargeEmitter.Play();
        }
    }

    //攻撃ボットン TRIGGER OFF の時の処理。
    protected override void TriggerOff()
    {
        if (itsChargeFlag == true)
        {
            // Hold time in seconds. For example, 0.4 s gives charge 0.4 and a 0.38 s cooldown. 2 s
            // gives charge 1 but a 1.9 s cooldown, since the cooldown is not clamped.
            float theValue = Time.time - itsStartTime;
            itsChargeLevel = Mathf.Clamp01(theValue);

            itsChargeFlag = false;
            itsChargeEmitter.Stop();
            StartCoroutine(FireSequence(theValue * 0.95f));
        }
        else if (itsFireFlag == true && itsCooldownFlag == false)
        {
            itsFireFlag = false;
            SendBusySignal(false);
        }
    }

    //C.r-------------------------------------------------------------------
    IEnumerator FireSequence(float theCooldownTime)
    {
        itsCooldownFlag = true;
        itsBeamFlag = true;
        itsAudio.Play();

        // Length of the live beam window read by Update.
        yield return new WaitForSeconds(0.1f);

        itsBeamFlag = false;
        yield return new WaitForSeconds(theCooldownTime);

        // The busy signal is cleared only here, at the end of the cooldown.
        itsFireFlag = false;
        itsCooldownFlag = false;
        SendBusySignal(false);
    }

    //合成レートを設定する。
    void SetPowerRate(float theValue)
    {
        // Actual power is base power × clamped level (0.5–10) × luck factor.
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10f);
        itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
    }

    //Luck値を設定する。
    public void SetLuckLevel(int theLevel)
    {
        // Each luck level adds 1% to power; level 10 gives 1.1.
        itsLuckShift = 1.0f + theLevel * 0.01f;
        itsActualPower = itsBeamPower * itsPowerRate * itsLuckShift;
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
        return 1;
    }

    public override string GetDisplayName()
    {
        return "Chargedbeam";
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(itsBeamRange, 0, 0, 2);
    }

    protected override int[] GetLevelTable()
    {
        return new[] { 5, 15, 50, 150, 500 };
    }
}
