/*
 * Toggles an external luck value on the parent's LuckManager. While active it sets the runtime
 * level captured at start, and it sets 0 when turned off by either trigger.
 */
using UnityEngine;

public class ArmLuckyshiftAction : ArmamentAction
{
    LuckManager  itsLuckManager;
    int          itsLuckLevel;
    bool         itsActiveFlag;
    protected override void StartArmament()
    {
        var theParent = itsTransform.parent;
        // With no parent or no LuckManager, the toggle still flips and signals busy but sets no
        // luck.
        itsLuckManager = theParent?.GetComponent<LuckManager>();
        itsLuckLevel = itsRuntimeLevel;
    }

    protected override void TriggerOn()
    {
        itsActiveFlag = !itsActiveFlag;
        itsLuckManager?.SetExternalLuck(itsActiveFlag ? itsLuckLevel : 0);
        SendBusySignal(itsActiveFlag);
    }
    protected override void TriggerOut()
    {
        // Resets the luck to 0 only if it was on.
        if (itsActiveFlag)
        {
            itsActiveFlag = false;
            itsLuckManager?.SetExternalLuck(0);
            SendBusySignal(false);
        }

    }
    public override bool GetStatus()
    {
        return itsActiveFlag;
    }
    public override int GetArmamentId()
    {
        return 7;
    }
    public override string GetDisplayName()
    {
        return "Luckyshift";
    }
    public override bool GetOffsetMode()
    {
        return false;
    }
    public override Vector4 GetActionRange()
    {
        return new Vector4(0f, 180f, 0.0f, -1.0f);
    }

    protected override int[] GetLevelTable()
    {
        return new int[]{3, 10, 9999, 9999,9999};
    }
}
