/*
 * Picks one action per control step for enemy 1 from the target tuple. Under 300 units it steers
 * with MoveDirection in the fixed SHOOTING2 mode and fires only under 30. Farther out it prowls or
 * goes free.
 */
using UnityEngine;

public class EnemyA01Controller : EnemyController
{
    private static readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;

    protected override void MainControl((float, float, float, float) theTargetInfo)
    {
        var (theStateTheta, theStateDistance, theTargetSpeed, _) = theTargetInfo;
        if (theStateDistance < 300f)
        {
            itsNavigator.MoveDirection(theStateTheta, theStateDistance, theTargetSpeed, itsAttackMode);
            if (theStateDistance < 30f)
            {
                itsGunner.FireDirection(theStateTheta, theStateDistance, theTargetSpeed);
            }
        }
        else
        {
            // A prowl range of zero still counts as prowling; only a negative value sends the
            // enemy free.
            if (0f <= itsProwlRange)
            {
                itsNavigator.ProwlAround();
            }
            else
            {
                itsNavigator.GoFree();
            }
        }
    }

    public override int RefEnemyId() => 1;
}
