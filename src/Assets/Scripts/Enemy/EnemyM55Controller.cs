/*
 * Turns its armament on at start, rotates left while the camera is under 45 units, and idles
 * otherwise. LifeCritical fires its warhead with 0.05. Heading, distance and target speed are
 * unused.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記</summary>
public class EnemyM55Controller : EnemyController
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

        if (itsCameraDistance < 45f)
        {
            itsNavigator.TurnLeft();
        }
        else
        {
            itsNavigator.GoIdle();
        }
    }

    /// <summary>別パートからのコール</summary>
    private void LifeCritical()
    {
        FireWarhead(0.05f);
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 55;
    }
}
