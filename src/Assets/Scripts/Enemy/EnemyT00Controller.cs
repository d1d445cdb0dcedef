/*
 * Within 100 units of the target it moves toward it in a fixed NORMAL mode. Otherwise it always
 * prowls, without the itsProwlRange check used by several other controllers. It never fires and
 * has no start step.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyT00Controller : EnemyController
{
    readonly private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;

        if (itsDistanceToTarget < 100f)
        {
            itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
        }
        else
        {
            itsNavigator.ProwlAround();
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 0;
    }
}
