/*
 * Faces and moves toward the target within 50 units, firing when it is under 30. Otherwise it
 * rotates right, but only once a hold time has passed and the camera is within 70; else it idles.
 * The hold runs for 10 seconds from start and is renewed to 2 seconds after each close approach.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyM30Controller : EnemyController
{
    private readonly EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.FACE;
    private float itsHoldTime;

    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        // Keeps the enemy idle for its first 10 seconds even if the camera is close.
        itsHoldTime = Time.time + 10f;
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsRelativeHeading = theTargetInfo.itsRelativeHeading;
        float itsDistanceToTarget = theTargetInfo.itsDistanceToTarget;
        float itsTargetSpeed = theTargetInfo.itsTargetSpeed;
        float itsCameraDistance = theTargetInfo.itsCameraDistance;

        if (itsDistanceToTarget < 50f)
        {
            itsNavigator.MoveDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed, itsAttackMode);
            // Renewed on every call while in range, so turning resumes only 2 seconds after the
            // target leaves 50.
            itsHoldTime = Time.time + 2f;
            if (itsDistanceToTarget < 30f)
            {
                itsGunner.FireDirection(itsRelativeHeading, itsDistanceToTarget, itsTargetSpeed);
            }
        }
        else
        {
            if ((itsHoldTime < Time.time) && (itsCameraDistance < 70f))
            {
                itsNavigator.TurnRight();
            }
            else
            {
                itsNavigator.GoIdle();
            }
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 30;
    }
}
