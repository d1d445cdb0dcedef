/*
 * Toggled repair armament that, while on, gives a steady repair amount each frame to a LifeManager
 * found on the parent transform. StartArmament looks up that LifeManager and derives the
 * per-second rate from the runtime level. SetLuckLevel can scale the rate later. TriggerOn flips
 * the on state and reports it through SendBusySignal, while TriggerOut can only switch it off.
 */
using UnityEngine;

public class ArmQuickrepairAction : ArmamentAction
{
    //---------------------------------------------------------------------------------------

    private float itsRepairRate = 1f;
    private float itsLuckShift = 1f;
    /// <summary>
    /// Repair per second as sent to the LifeManager. Both setters recompute it from the two
    /// factors, so they can be called in either order; for example, runtime level 3 with luck level
    /// 4 gives 3 * 1.2 = 3.6.
    /// </summary>
    private float itsActualRepair = 1f;

    private LifeManager itsLifeManager;
    private bool itsActiveFlag = false;

    //---------------------------------------------------------------------------------------

    protected override void StartArmament()
    {
        itsLifeManager = itsTransform.parent?.GetComponent<LifeManager>();

        SetRepairRate(itsRuntimeLevel);
    }

    //---------------------------------------------------------------------------------------

    private void Update()
    {
        if (itsActiveFlag && itsLifeManager)
        {
            // Multiplying by Time.deltaTime keeps the repair per second the same at any frame
            // rate. If no LifeManager was found on the parent, nothing is applied.
            itsLifeManager.AddExternalRepair(itsActualRepair * Time.deltaTime);
        }
    }

    private void SetRepairRate(float theValue)
    {
        // Runtime levels outside 0.5 to 10 are clamped, so level 20 repairs at 10 per second and
        // level 0 at 0.5.
        itsRepairRate = Mathf.Clamp(theValue, 0.5f, 10.0f);
        itsActualRepair = itsRepairRate * itsLuckShift;
    }

    public void SetLuckLevel(int theLevel)
    {
        // Each luck level adds 5 percent: level 0 gives 1.0 and level 10 gives 1.5; negative
        // levels lower the factor.
        itsLuckShift = 1f + (theLevel * 0.05f);
        itsActualRepair = itsRepairRate * itsLuckShift;
    }

    //---------------------------------------------------------------------------------------

    protected override void TriggerOn()
    {
        itsActiveFlag = !itsActiveFlag;
        SendBusySignal(itsActiveFlag);
    }

    protected override void TriggerOut()
    {
        // The busy signal is sent only when the state really changes, so repeated calls while off
        // do nothing.
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            SendBusySignal(false);
        }
    }

    public override bool GetStatus() => itsActiveFlag;

    //---------------------------------------------------------------------------------------

    public override int GetArmamentId() => 46;

    public override string GetDisplayName() => "Quickrepair";

    public override bool GetOffsetMode() => false;

    public override Vector4 GetActionRange()
    {
        return new Vector4(0f, 180f, 0, -1);
    }

    protected override int[] GetLevelTable() => new int[] { 5, 15, 50, 150, 500 };

    //=======================================================================================
}
