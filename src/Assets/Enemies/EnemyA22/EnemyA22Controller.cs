/*
 * Gives enemy 22 two stages, latched by itsAttackFlag. Before the latch it faces the target in
 * FACE mode without shooting; out of the 100-unit range it turns right while theCameraDistance is
 * under 50, or idles. Once the target comes under 50, the mode becomes SHOOTING2, it fires under
 * 30, and out of range it prowls or idles.
 */
using UnityEngine;

public class EnemyA22Controller : EnemyController
{
    private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FACE;

    private bool itsAttackFlag = false;

    protected override void MainControl((float, float, float, float) theTargetInfo)
    {
        var (theStateTheta, theStateDistance, theTargetSpeed, theCameraDistance) = theTargetInfo;
        if (theStateDistance < 100f)
        {
            itsNavigator.MoveDirection(theStateTheta, theStateDistance, theTargetSpeed, itsAttackMode);
            if (itsAttackFlag)
            {
                if (theStateDistance < 30f)
                {
                    itsGunner.FireDirection(theStateTheta, theStateDistance, theTargetSpeed);
                }
            }
            else if (theStateDistance<50f)
            {
                itsAttackFlag = true;
                itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING2;
            }
        }
        else
        {
            if (itsAttackFlag)
            {
                if (0f <= itsProwlRange)
                {
                    itsNavigator.ProwlAround();
                }
                else
                {
                    itsNavigator.GoIdle();
                }
            }
            else
            {
                if (theCameraDistance < 50f)
                {
                    itsNavigator.TurnRight();
                }
                else
                {
                    itsNavigator.GoIdle();
                }
            }
        }

    }

    public override int RefEnemyId() => 22;
}
