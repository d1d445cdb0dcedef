/*
 * Inside 300 units it moves toward the target in a fixed SHOOTING1 mode and fires when the target
 * is under 25. Outside that range it prowls when itsProwlRange is zero or more and otherwise roams
 * freely. It keeps no state of its own.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyF72Controller : EnemyController
{
    /// <summary>
    /// Static and readonly, so the mode never changes and is shared by every instance.
    /// </summary>
    private static readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.SHOOTING1;

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;

        if (itsDistanceToTarget < 300f)
        {
            itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
            // The 25 fire threshold lies inside the 300 chase radius, so firing only happens while
            // chasing.
            if (itsDistanceToTarget < 25f)
            {
                itsGunner.FireDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed);
            }
        }
        else
        {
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

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 72;
    }
}
