/*
 * Faces and moves toward the target within 300 units and rotates left beyond that. It fires
 * whenever the target is under 150 units, independent of the movement branch. It keeps no state
 * and needs no start step.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記</summary>
public class EnemyX24Controller : EnemyController
{
    readonly private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FACE;

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;

        if (itsDistanceToTarget < 300f)
        {
            itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
        }
        else
        {
            itsNavigator.TurnLeft();
        }
        // A separate check from the movement branch; since 150 is inside 300, it fires only while
        // chasing, never while turning.
        if (itsDistanceToTarget < 150f)
        {
            itsGunner.FireDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed);
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 24;
    }
}
