/*
 * Controls one leg of enemy 67. It fires under 30 units on every step but steers with
 * MoveDirection only after DockingAction has been called with false. It reports impact and death
 * through the callbacks stored by SetDelegate, skipping any that are unset.
 */
using UnityEngine;

public class EnemyA67bController : EnemyController
{
    private readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

    private System.Action itsImpactSignal = null;
    private System.Action itsBodyLostSignal = null;

    private bool itsDockOffFlag = false;

    protected override void MainControl((float, float, float, float) theTargetInfo)
    {
        var (theStateTheta, theStateDistance, theTargetSpeed, _) = theTargetInfo;
        // There is no 300-unit range check: once undocked, the leg steers at any distance.
        if (itsDockOffFlag)
        {
            itsNavigator.MoveDirection(theStateTheta, theStateDistance, theTargetSpeed, itsAttackMode);
        }
        if (theStateDistance < 30f)
        {
            itsGunner.FireDirection(theStateTheta, theStateDistance, theTargetSpeed);
        }
    }


    /// <summary>
    /// Only a false status changes anything, and the flag never clears, so a later true does not
    /// redock the leg.
    /// </summary>
    private void DockingAction(bool theStatus)
    {
        if (!theStatus)
        {
            itsDockOffFlag = true;
        }
    }

    private void LifeEnding()
    {
        if (itsBodyLostSignal != null)
        {
            itsBodyLostSignal();
        }
    }

    private void ImpactOccurred()
    {
        if (itsImpactSignal != null)
        {
            itsImpactSignal();
        }
    }

    public void SetDelegate(System.Action theImpactSignal, System.Action theBodyLostSignal)
    {
        itsImpactSignal = theImpactSignal;
        itsBodyLostSignal = theBodyLostSignal;
    }

    public override int RefEnemyId() => 67;
}
