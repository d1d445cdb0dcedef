/*
 * Chases the target in NORMAL mode within 300 units and otherwise prowls or roams freely. It
 * switches its armament on below 99.5 and off above 100.5. The one-unit gap keeps a target
 * hovering around 100 from toggling the armament on every call.
 */
using UnityEngine;

/// <summary>雜魚のコントローラの追記(AI強化用)</summary>
public class EnemyX03Controller : EnemyController
{
    readonly private EnemyNavigator.enumEnemyNavigateMode itsAttackMode = EnemyNavigator.enumEnemyNavigateMode.NORMAL;
    /// <summary>
    /// Mirrors the last armament switch, so SwitchArmament runs only when the state changes.
    /// </summary>
    private bool itsFlowerstormFlag;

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
            if (0f <= itsProwlRange)
            {
                itsNavigator.ProwlAround();
            }
            else
            {
                itsNavigator.GoFree();
            }
        }

        if (itsFlowerstormFlag)
        {
            // Example: armament goes on at 99.4, stays on at 100.2, and goes off at 100.6.
            if (100.5f < itsDistanceToTarget)
            {
                itsArmSwitcher.SwitchArmament(false);
                itsFlowerstormFlag = false;
            }
        }
        else
        {
            if (itsDistanceToTarget < 99.5f)
            {
                itsArmSwitcher.SwitchArmament(true);
                itsFlowerstormFlag = true;
            }
        }
    }

    /// <returns>敵固有のID</returns>
    public override int RefEnemyId()
    {
        return 3;
    }
}
