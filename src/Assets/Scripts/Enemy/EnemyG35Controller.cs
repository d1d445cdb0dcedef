/*
 * Turns its armament on at start, then on each call rotates left while the camera is under 70
 * units away and idles otherwise. It ignores target heading, distance and speed.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記</summary>
public class EnemyG35Controller : EnemyController
{
    /// <summary>敵スタートモーション(AI・アクション含む)</summary>
    protected override void StartControl()
    {
        itsArmSwitcher.SwitchArmament(true);
    }

    /// <summary>敵メインモーション(AI・アクション含む)</summary>
    protected override void MainControl((float itsRelativeHeading, float itsDistanceToTarget, float itsTargetSpeed, float itsCameraDistance) theTargetInfo)
    {
        float itsCameraDistance = theTargetInfo.itsCameraDistance;

        if (itsCameraDistance < 70f)
        {
            itsNavigator.TurnLeft();
        }
        else
        {
            itsNavigator.GoIdle();
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 35;
    }
}
