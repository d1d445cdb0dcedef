/*
 * Draws enemies toward this unit while switched on. On each active frame Update gathers colliders
 * within 30 units. It pulls each main-body DamageDetector belonging to another object toward this
 * transform with itsActualPower. StartArmament shows the effect sprite and sets power from the
 * level. TriggerOn toggles the field, and TriggerOut forces it off.
 */
using UnityEngine;

/// <summary>
/// Controller for the ARM70 "Darkfield" armament.
/// </summary>
public class ArmDarkfieldAction : ArmamentAction
{
    [SerializeField]
    float itsPower;

    LoopAudio itsLoopAudio;
    GameObject itsEffect;
    /// <summary>
    /// Base power × clamped level × luck factor, set by SetPowerRate and SetLuckLevel.
    /// </summary>
    float itsActualPower;
    float itsPowerRate = 1.0f;
    float itsLuckShift = 1.0f;
    bool itsActiveFlag;

    //Awake時に一回だけ呼び出される。--------------------------------------------
    protected override void SetupArmament()
    {
        itsLoopAudio = GetComponent<LoopAudio>();
        itsActualPower = itsPower;
    }

    //Start時に一回だけ呼び出される。--------------------------------------------
    protected override void StartArmament()
    {
        itsEffect = itsTransform.Find("EffectSprite").gameObject;
        // The sprite comes from ArmamentSpritesProvider, not from the prefab.
        itsEffect.GetComponent<SpriteRenderer>().sprite = ArmamentSpritesProvider.GetDarkfield();

        if (itsPlayerFlag == true)
        {
            GetComponent<AudioSource>().spatialBlend = 0.0f;
        }

        SetPowerRate(itsRuntimeLevel);
    }

    //-------------------------------------------------------------------------
    void Update()
    {
        if (itsActiveFlag == true)
        {
            // Radius 30 equals the first component of GetActionRange. No layer mask is given, so
            // colliders on every layer are checked.
            Collider[] theHitColliders = Physics.OverlapSphere(itsTransform.position, 30);

            if (theHitColliders != null && theHitColliders.Length != 0)
            {
                foreach (var theCollider in theHitColliders)
                {
                    DamageDetector theDamageDetector = theCollider.GetComponent<DamageDetector>();

                    // Only main bodies are affected, so an object with several detectors is pulled
                    // once per frame. Detectors with this unit's own main object id are skipped.
                    if (theDamageDetector != null && theDamageDetector.RefMainBody() == true &&
                        theDamageDetector.RefMainObjectId() != itsMainObjectId)
                    {
                        // Direction runs from the collider to this transform, so the force pulls
                        // inward. It is applied every frame the field is active.
                        theDamageDetector.HitRadius(itsActualPower *
                            (itsTransform.position - theCollider.transform.position).normalized, 1, true);
                    }
                }
            }
        }
    }

    //合成レートを設定する。
    void SetPowerRate(float theValue)
    {
        // Level is clamped to 0.5–10. For example, power 5, level 2 and luck level 10 give 5 × 2 ×
        // 1.1 = 11.
        itsPowerRate = Mathf.Clamp(theValue, 0.5f, 10f);
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
    }

    //Luck値を設定する。
    void SetLuckLevel(int theLevel)
    {
        itsLuckShift = 1.0f + theLevel * 0.01f;
        itsActualPower = itsPower * itsPowerRate * itsLuckShift;
    }

    //攻撃ボットン TRIGGER ON の時の処理。
    protected override void TriggerOn()
    {
        // Each press flips the field; audio, effect and busy signal follow.
        if (itsActiveFlag == true)
        {
            itsActiveFlag = false;
            itsLoopAudio.StopAudio(0.1f);
            itsEffect.SetActive(false);
            SendBusySignal(false);
        }
        else
        {
            itsActiveFlag = true;
            itsLoopAudio.PlayAudio(0.1f);
            itsEffect.SetActive(true);
            SendBusySignal(true);
        }
    }

    //攻撃ボットンをTRIGGER OUT の時の処理。
    protected override void TriggerOut()
    {
        if (itsActiveFlag == true)
        {
            itsActiveFlag = false;
            itsLoopAudio.StopAudio(0.1f);
            itsEffect.SetActive(false);
            SendBusySignal(false);
        }
    }

    //発射フラグを返す。
    public override bool GetStatus()
    {
        return itsActiveFlag;
    }

    //-------------------------------------------------------------------
    //アビブリティー用。

    public override int GetArmamentId()
    {
        return 70;
    }

    public override string GetDisplayName()
    {
        return "Darkfield";
    }

    public override bool GetOffsetMode()
    {
        return false;
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(30, 180, 0, -1);
    }

    protected override int[] GetLevelTable()
    {
        return new[] { 5, 15, 50, 9999, 9999 };
    }
}
