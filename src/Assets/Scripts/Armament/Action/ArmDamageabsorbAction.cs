/*
 * Toggles a DamageAbsorber that StartArmament hands to a LifeManager on the parent. Level and luck
 * combine into one rate, 1 / (level rate × luck factor + 1), which is pushed to the absorber
 * whenever either changes. TriggerOn flips the absorber on and off, and TriggerOut forces it off.
 */
using UnityEngine;

/// <summary>
/// Controller for the ARM14 "Damageabsorb" armament.
/// </summary>
public class ArmDamageabsorbAction : ArmamentAction
{
    DamageAbsorber itsDamageAbsorber;
    float itsAbsorbRate = 1.0f;
    float itsLuckShift = 1.0f;

    bool itsActiveFlag = false;

    //Awake時に一回だけ呼び出される。--------------------------------------------
    protected override void SetupArmament()
    {
        itsDamageAbsorber = GetComponent<DamageAbsorber>();
    }

    //Start時に一回だけ呼び出される。--------------------------------------------
    protected override void StartArmament()
    {
        // Only an existing parent with a LifeManager gets the absorber; otherwise nothing is
        // registered.
        itsTransform.parent?.GetComponent<LifeManager>()?.SetDamageAbsorber(itsDamageAbsorber);

        SetAbsorbRate(itsRuntimeLevel);
    }

    //吸収レートを設定する。
    void SetAbsorbRate(float theValue)
    {
        itsAbsorbRate = Mathf.Clamp(theValue, 0.5f, 10f);
        // The passed value shrinks as level rises. For example, rate 1 with no luck gives 0.5, and
        // rate 3 with a luck factor of 2 gives 1/7, about 0.14.
        itsDamageAbsorber.SetAbsorbRate(1.0f / (itsAbsorbRate * itsLuckShift + 1.0f));
    }

    //Luck値を設定する。
    public void SetLuckLevel(int theLevel)
    {
        // Each luck level adds 5% to the factor; level 20 gives 2.0.
        itsLuckShift = 1.0f + theLevel * 0.05f;
        itsDamageAbsorber.SetAbsorbRate(1.0f / (itsAbsorbRate * itsLuckShift + 1.0f));
    }

    //攻撃ボットン TRIGGER ON の時の処理。
    protected override void TriggerOn()
    {
        // Each press flips the state, and the absorber and busy signal follow it.
        itsActiveFlag = !itsActiveFlag;
        SendBusySignal(itsActiveFlag);
        itsDamageAbsorber.SetActive(itsActiveFlag);
    }

    //攻撃ボットン TRIGGER OUT の時の処理。
    protected override void TriggerOut()
    {
        if (itsActiveFlag == true)
        {
            itsActiveFlag = false;
            SendBusySignal(false);
            itsDamageAbsorber.SetActive(false);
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
        return 14;
    }

    public override string GetDisplayName()
    {
        return "Damageabsorb";
    }

    public override bool GetOffsetMode()
    {
        return false;
    }

    public override Vector4 GetActionRange()
    {
        return new Vector4(0, 180, 0, -1);
    }

    protected override int[] GetLevelTable()
    {
        return new[] { 5, 15, 50, 150, 500 };
    }
}
